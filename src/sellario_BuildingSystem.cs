using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxneLor;
using ProMouse;

[System.Serializable]
class BuildingButton{
	public Button button;
	public Text title;
	public Text price;
	public Image image;
}

[System.Serializable]
public class BuildingButtonInfo {
	public string butTitle;
	public int butPrice;
	public string butDescription;
	public Sprite butImage;
	public Sprite butImageGray;
	public GameObject buildingGO;
	public GameObject ruinedBuildingGO;
	public GameObject playObjects;
	// When the button is pressed, it takes the x and y of that
	// BuildingButton's Vector3.
	// Used for the camera:
	public Vector3 buildingCameraPosition;
	/// <summary>
	/// A building can be built only once the population reaches this value.
	/// </summary>
	public int requiredPopulation;

	/// <summary>
	/// Hidden from the inspector, so it is set only at run time and starts false.
	/// </summary>
	[HideInInspector] public bool isBuild = false;
}
