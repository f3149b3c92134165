/*
 * Button subclass carrying an Episode, which is read when an endless_button-tagged button is
 * clicked.
 */
using UnityEngine;
using static Enums;

public class EndlessButton : Button {

	public Episode Episode;

}
