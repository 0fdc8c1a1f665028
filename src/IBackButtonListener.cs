/*
 * Contract for objects that respond to a back button click.
 */
using UnityEngine;

public interface IBackButtonListener
{
	void OnBackButtonClicked ();
}
