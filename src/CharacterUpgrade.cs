/*
 * Empty component; PlayerProgression keeps a list of this type.
 */
using UnityEngine;

public class CharacterUpgrade : MonoBehaviour
{

   

}
