/*
 * Class with no members.
 */
using UnityEngine;
using FreakData;

public class CheckpointItem 
{

    


}
