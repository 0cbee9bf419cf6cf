using UnityEngine;
using UnityEngine.UI;
using IxneLor;

public class TextMB : MonoBehaviour
{
	public Sprite icon;
	public Text textDspl;
	private sellario_MessageBox msgBox;

	void Awake ()
	{
		msgBox = sellario_MessageBox.GetInstance ();
	}

	public void Test1 ()
	{
		// Setup the full message box object (ugly way, the other way is good though, too).
		sellario_MSBoxData messageBox = new sellario_MSBoxData ();
		messageBox.title = "MSB Title!";
		messageBox.message = "This is an announcement!\n" +
		"If you don't like it, shove off!";
		messageBox.button2Details = new sellario_MSBoxButton ();
		messageBox.button2Details.buttonTitle = "Gotcha!";
		// Only button 2 (center) is set, so the box shows a single centered button.
		messageBox.button2Details.buttonAction = Button2Action;
		// Send it over.
		msgBox.DisplayMSBox (messageBox);
	}

	public void Test2 ()
	{
		// Use another implementation (nice way) of the msb data already created: title, no image
		sellario_MSBoxData messageB = new sellario_MSBoxData () {
			message = "This is an announcement!\n" +
			"If you don't like it, shove off!",
			iconImage = icon
		};
		messageB.button1Details = new sellario_MSBoxButton () {
			buttonTitle = "Gotcha!",
			buttonAction = Button1Action
		};
		// Send it over.
		msgBox.DisplayMSBox (messageB);
	}

	private void Button1Action ()
	{
		textDspl.text = "Button 1";
	}
	
	private void Button2Action ()
	{
		textDspl.text = "Button 2";
	}
	
	private void Button3Action ()
	{
		textDspl.text = "Button 3";
	}
}
