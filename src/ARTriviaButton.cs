/*
 * Declares a button type that adds nothing to its UUIButton base.
 */
using UnityEngine;
using Utils.UI;

public class ARTriviaButton : UUIButton
{
	public ARTriviaButton ()
	{
	}
}
