/*
 * Fills a "more games" panel from a downloaded XML file. Start fetches the XML and sizes four
 * parallel arrays by the number of Android games. It stores the featured and per-game links in
 * PlayerPrefs and the arrays. Then it creates one button per game and downloads each icon into
 * that button's Image. Clicking a button opens the store link at the matching index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class LoadAssets : MonoBehaviour
{
	public string[] URL;
	public string FeatureURL;
	public string[] OpenURL;
	public string FeatureOpenURL;
	public Image Feature;
	public Image[] IconImages;
	public Texture2D FeatureTex;
	public Texture2D[] Tex;
	public RectTransform Panel;
	public RectTransform Cell;
	public GameObject ItemPrefeb;
	int counter=0;
	int counter2=0;
	public int columnCount = 1;

	IEnumerator Start()
	{
		// This runs before the download, so ChangetoFit sees URL at its inspector length, not the
		// XML count.
		ChangetoFit ();
		//Make sure to upload a proper XML file somewhere, and use it's url here. If it returns you an XML in the Debug.Log then everything's working fine.
		string url = "https://files.example/MoreGames.xml";

		WWW www = new WWW(url);

		yield return www;
		if (www.error == null)
		{
			print("Loaded following XML "+www.data);

			XmlDocument xmlDoc = new XmlDocument();
			// A null resolver stops the parser fetching external DTDs or entities.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);

			// URL, Tex, IconImages and OpenURL share this length, and every per-game index relies
			// on that.
			int ArrayLength = xmlDoc.SelectNodes("MoreGames/Android/Game").Count;
			URL = new string[ArrayLength];
			Tex = new Texture2D[ArrayLength];
			IconImages = new Image[ArrayLength];
			OpenURL = new string[ArrayLength];

			// If there are several featured nodes, the last one's links are kept.
			ProcessIDS(xmlDoc.SelectNodes("MoreGames/FeaturedGame_Android"));
			ProcessGames(xmlDoc.SelectNodes("MoreGames/Android/Game"));

			StartCoroutine("GetFeature",0);
			for (int i = 0; i < ArrayLength; i++)
			{
				// The items must exist first, because GetGamesLinks writes into IconImages entries
				// that InstantiateItem fills.
				InstantiateItem ();
			}

			for (int i = 0; i < ArrayLength; i++)
			{
				StartCoroutine ("GetGamesLinks", i);       



			}



		}

		else
		{
			print("ERROR: "+www.error);
		}
	}
	void ProcessIDS(XmlNodeList nodes)
	{
		foreach (XmlNode node in nodes)
		{
			Debug.Log ("AdmobBannerID = " + node.SelectSingleNode ("PlayStoreLink").InnerText);
			PlayerPrefs.SetString ("PlayStoreLink", node.SelectSingleNode ("PlayStoreLink").InnerText);
			PlayerPrefs.SetString ("IconLink", node.SelectSingleNode ("IconLink").InnerText);
			FeatureURL = node.SelectSingleNode ("IconLink").InnerText;

			FeatureOpenURL = PlayerPrefs.GetString ("PlayStoreLink");
		}
	}

	void ProcessGames (XmlNodeList nodes){
		
		foreach (XmlNode node in nodes) {

			PlayerPrefs.SetString ("PlayStoreLink"+counter2, node.SelectSingleNode("PlayStoreLink").InnerText);
			PlayerPrefs.SetString ("IconLink"+counter2, node.SelectSingleNode ("IconLink").InnerText);
			// counter2 is a field that is never reset, and this bound stops it indexing past the
			// arrays.
			if (counter2 < URL.Length) {
				URL [counter2] = node.SelectSingleNode ("IconLink").InnerText;
				OpenURL [counter2] = node.SelectSingleNode ("PlayStoreLink").InnerText;
				counter2++;
			}

		}

	}

	void Update()
	{
		
	}
	public void ChangetoFit()
	{

		var rect = Panel.rect;
		rect.Set(Panel.rect.x, Panel.rect.y, Panel.rect.width,Panel.rect.height);
		float columnWidth;
		float cellScale;
		float cellWidth;

		// With a panel width of 600, one column and a 200-wide Cell, the scale is 3 and cellWidth
		// is 600.
		columnWidth = Panel.rect.width / columnCount;
		cellScale = columnWidth / Cell.rect.width;
		cellWidth = Cell.rect.width * cellScale;
		float rowWidth = cellWidth * URL.Length;
		float gridArea = rowWidth * URL.Length;
		// Widens the panel by 40 per entry on each side, so 5 entries add 200 left and 200 right.
		Panel.offsetMin = new Vector2 (Panel.offsetMin.x - (40 * URL.Length), Panel.offsetMin.y);
		Panel.offsetMax = new Vector2 (Panel.offsetMax.x + (40 * URL.Length), Panel.offsetMax.y);
	}
	IEnumerator GetGamesLinks(int Index)
	{
		string url = URL[Index];
		Texture2D texture = new Texture2D(1,1);

		WWW www = new WWW(url);
		yield return www;
		// On a failed download the button keeps the prefab's image.
		if (www.error != null) yield break;
		www.LoadImageIntoTexture(texture);
		Tex[Index] = texture;
		// The sprite takes a fixed 300×300 region from the bottom-left with a (0,0) pivot, so the
		// icon is expected to be at least that size.
		IconImages [Index].sprite = Sprite.Create (Tex [Index], new Rect (0.0f, 0.0f,  300, 300), new Vector2 (0, 0));
		Debug.Log ("Counter ="+Index);
	}
	IEnumerator GetFeature(int counter)
	{
		string url = FeatureURL;
		Texture2D texture2 = new Texture2D(1,1);

		WWW www = new WWW(url);
		yield return www;
		if (www.error != null) yield break;
		www.LoadImageIntoTexture(texture2);
		FeatureTex = texture2;
		Feature.sprite = Sprite.Create (FeatureTex, new Rect (0.0f, 0.0f,  300, 300), new Vector2 (0, 0));
	}

	public void InstantiateItem ()
	{
		// Items are numbered from 1. Counter 1 stays in place, 2 moves +200, 3 moves -200 and 4
		// moves +400, fanning out alternately right and left.
		counter++;
		GameObject newItem = Instantiate (ItemPrefeb) as GameObject;
		newItem.name = counter.ToString ();
		newItem.SetActive (true);

		newItem.transform.SetParent (Panel.transform, false);
		// The click handler reads the item's name, which OnClicked parses back into an index.
		newItem.GetComponent<Button>().onClick.AddListener(() => OnClicked(newItem.name));
		RectTransform newItemRect = newItem.GetComponent<RectTransform> ();

		if (counter % 2 == 0) {
			newItemRect.localPosition = new Vector3 (newItemRect.localPosition.x + (200 * (counter / 2)), newItemRect.localPosition.y, 0);

		} else {
			newItemRect.localPosition = new Vector3 (newItemRect.localPosition.x - (200 * (counter / 2)), newItemRect.localPosition.y, 0);

		}

		IconImages [counter - 1] = newItem.GetComponent<Image> ();


	}


	public void OnFeatureClick()
	{
		Application.OpenURL (FeatureOpenURL);

	}

	void OnClicked(string button)
	{
		print (button);
		int a = int.Parse (button);

		// An item named "3" opens OpenURL[2].
		Application.OpenURL(OpenURL[a-1]);

	}
}
