/*
 * Loads the guide form and the shared dialog prefab, places them in the UI, and replays stored
 * arguments once each asynchronous load finishes. It also builds a full-screen mask material with
 * transparent holes at the guide targets, and records in PlayerPrefs which guides have been shown.
 * Dialog requests made while the prefab is loading are kept in the Dialog* fields and shown by
 * DialogCallBack. ChooseToolsGuide is a one-shot flag: the next dialog shown moves its third
 * collider onto the first target.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewbieGuideManager
{
	public void OpenNewbinGuideById (int id)
	{
		// A load starts only while no guide form is attached. ID is stored so that the
		// asynchronous callback knows which guide to initialize.
		if (guideForm01 == null) {
			ID = id;
			Global.ResourceMgr.LoadResource (false, "NewbieGuide/", "Guide1", new DownLoadCallback (GuideFormCallBack), false);
		}
	}

	public void GuideFormCallBack (GameObject obj)
	{
		// With no main form there is nothing to parent to. The call is retried by name after 0.1 s
		// and the loaded object is kept in GuideObj. The retry arrives with obj null and falls
		// back to GuideObj.
		if (Global.MainFormMgr.mainform == null) {
			Camera.main.GetComponent<Main> ().mono.Invoke ("GuideFormCallBackLater", 0.1f);

			if (obj != null)
			{
				GuideObj = obj;
			}
			return;
		}
		if (obj == null) {
			obj = GuideObj;
		}
		obj.transform.parent = Global.MainFormMgr.mainform.transform;
		obj.SetActive (true);
		obj.transform.localPosition = new Vector3 (0, 0, -0.1f);
		obj.transform.localScale = new Vector3 (1, 1, 1);
		guideForm01 = obj.GetComponent<GuideForm01> ();
		// Guides with ID above 5 are attached but not initialized.
		if (ID <= 5) {
			guideForm01.Init (ID);
		}
	}

	private int ID;
	private GameObject GuideObj;
	private GameObject DialogObj;
	private string DialogStr = string.Empty;
	private byte DialogID;
	private DialogType dialogType = DialogType.LeftUp;
	private bool DialogIsHaveBg;
	private bool DialogIsHaveMe;
	private List<CarveInfo> DialogList;
	private bool DialogIsLoading;

	public bool isGuidingForScale;

	public void ShowDialog (GameObject obj, string str, byte id, DialogType type, bool isHaveBackground = true, bool isHaveMethord = true, List<CarveInfo> list = null)
	{
		if (dialog == null) {
			DialogObj = obj;
			DialogStr = str;
			DialogID = id;
			dialogType = type;
			DialogIsHaveBg = isHaveBackground;
			DialogIsHaveMe = isHaveMethord;
			DialogList = list;
			// A second call while the dialog loads only replaces the arguments, as it would on the
			// loaded dialog.
			if (DialogIsLoading)
				return;
			DialogIsLoading = true;
			Global.ResourceMgr.LoadResource (false, "NewbieGuide/", "Dialog", new DownLoadCallback (DialogCallBack), false);
		} else {
			// The one-shot flag turns the third dialog collider into a 90x90 box on the first
			// target, so list needs at least one entry while the flag is set.
			if (ChooseToolsGuide)
			{
				ChooseToolsGuide = false;
				Global.NewbinGuideMgr.dialog.collider2D [2].size = new Vector2 (90, 90);
				Global.NewbinGuideMgr.dialog.collider2D [2].transform.position = list [0].position;
			}
			dialog.ShowDialog (obj, str, id, type, isHaveBackground, isHaveMethord, list);
		}
	}

	void DialogCallBack (GameObject dialogForm)
	{
		// The dialog is parented to the object named "UI Root", so it does not wait for the main
		// form as GuideFormCallBack does.
		dialogForm.transform.parent = GameObject.Find ("UI Root").transform;
		dialogForm.SetActive (true);
		dialogForm.transform.localPosition = new Vector3 (0, 0, -0.1f);
		dialogForm.transform.localScale = new Vector3 (1, 1, 1);
		dialog = dialogForm.GetComponent<Dialog> ();
		// Clearing the flag before the replay sends later ShowDialog calls straight to the loaded
		// dialog.
		DialogIsLoading = false;
		if (ChooseToolsGuide) {
			ChooseToolsGuide = false;
			Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(90,90);
			Global.NewbinGuideMgr.dialog.collider2D[2].transform.position = DialogList[0].position;
		}
		dialog.ShowDialog (DialogObj, DialogStr, DialogID, dialogType, DialogIsHaveBg, DialogIsHaveMe, DialogList);
	}
	public void CloseDialog ()
	{
		if (dialog != null) {
			dialog.CloseDialogForm ();
		}
	}

	public bool isOpenGuideDialog;
	public int GuideId;
	public GuideForm01 guideForm01;
	public Dialog dialog;
	public TreasureGuide TreauresGuide;
	public void RemoveGuide (int id)
	{
		// Only ids below 3 reach the guide form; any other id does nothing.
		if (id < 3) {
			guideForm01.RemoveGuide (id);
		}
	}

	public Material ChangeAlphaByPixel (Texture2D textureTemp, List<CarveInfo> list)
	{
		bool isLongScreen = false;
		int arrySizeX = 0;
		// This is the screen width scaled to a height of 480. For example, 1280x720 gives 720/480
		// = 1.5 and 1280/1.5 ≈ 853, so the mask is 853x480.
		arrySizeX = (int)(Screen.width / (Screen.height / 480f));
		// Aspect ratios under 5:3 take the padded branch. For example, 1024x768 gives arrySizeX
		// 640 and a 720x540 texture, with targets shifted by 40 and 30 pixels.
		if (((float)Screen.width / ((float)Screen.height)) < 1.6666666f)
		{
			isLongScreen = true;
		}
		// Each target is projected to viewport 0..1 by the NGUI camera or the main camera, then
		// scaled to the mask grid. The result is written back into the caller's CarveInfo objects,
		// so reusing the same list would project values that are already converted.
		for (int k = 0; k < list.Count; k++) {
			Vector3 pos = Vector3.zero;
			if (list[k].isNGUI)
			{
				pos = UICamera.currentCamera.WorldToViewportPoint (list [k].position);
			}else
			{
				pos = Camera.main.WorldToViewportPoint (list [k].position);
			}
			list[k].position = new Vector3 (pos.x * arrySizeX,pos.y * 480f,0);
		}
		int[] v_listX = new int[list.Count];
		int[] v_listY = new int[list.Count];
		for(int k = 0; k < list.Count; k++ )
		{
			v_listX[k] = (int)(list[k].position.x);
			v_listY[k] = (int)(list[k].position.y);
		}
		int wX = arrySizeX;
		int wY = 480;
		// The whole mask is filled with the colour of pixel (1,1) of the given texture.
		Color fill = textureTemp.GetPixel (1,1);
		if (!isLongScreen) {
			Texture2D texture = new Texture2D (wX, wY);
			for (int i = 0; i < wX; i++) {
				for (int j = 0; j < wY; j++) {						
					texture.SetPixel (i, j, fill);	
					for(int k = 0; k < list.Count; k ++)
					{
						if(list[k].carveType == CarveFigureType.Circle)
						{
							// A circle includes its edge. The rectangles below exclude their edges
							// and are centred on the target.
							if ( (i - v_listX[k]) * (i - v_listX[k]) +  (j - v_listY[k])*(j - v_listY[k]) <= list[k].widthOrRadius * list[k].widthOrRadius) {
								Color transparent = new Color (0, 0, 0);
								transparent.a = 0;
								texture.SetPixel (i, j, transparent);	
							}
						}
						else if(list[k].carveType == CarveFigureType.Rectangle)
						{
							if ((i > v_listX[k] - list[k].widthOrRadius / 2)&&(i < v_listX[k] + list[k].widthOrRadius / 2)&&(j > v_listY[k] - list[k].height / 2)&&(j < v_listY[k] + list[k].height / 2)) {
								Color transparent = new Color (0, 0, 0);
								transparent.a = 0;
								texture.SetPixel (i, j, transparent);	
							}
						}							
					}
				}
			}
			texture.Apply ();
			return new Material(Shader.Find("Particles/Alpha Blended")) {
				mainTexture = texture
			};
			
		}
		else
		{
			Texture2D texture = new Texture2D (wX + 80, wY + 60);
			for (int i = 0; i < wX + 80; i++) {
				for (int j = 0; j < wY + 60; j++) {						
					texture.SetPixel (i, j, fill);							
					for(int k = 0; k < list.Count; k ++)
					{
						if(list[k].carveType == CarveFigureType.Circle)
						{
							if (((i - 40) - v_listX[k]) * ((i - 40) - v_listX[k]) +  ((j - 30) - v_listY[k]) * ((j - 30) - v_listY[k]) <= list[k].widthOrRadius * list[k].widthOrRadius) {
								Color transparent = new Color (0, 0, 0);
								transparent.a = 0;
								texture.SetPixel (i, j, transparent);	
								
							}
						}
						else if(list[k].carveType == CarveFigureType.Rectangle)
						{
							if (((i - 40) > v_listX[k] - list[k].widthOrRadius / 2)&&((i - 40) < v_listX[k] + list[k].widthOrRadius / 2)&&((j - 30) > v_listY[k] - list[k].height / 2)&&((j - 30) < v_listY[k] + list[k].height / 2)) {
								Color transparent = new Color (0, 0, 0);
								transparent.a = 0;
								texture.SetPixel (i, j, transparent);	
							}
						}	
					}
				}
			}
			texture.Apply ();
			return new Material(Shader.Find("Particles/Alpha Blended")) {
				mainTexture = texture
			};
		}
	}

	/// <summary>
	/// 检查指定引导是否需要显示，需要时记录为已显示
	/// </summary>
	/// <returns><c>true</c>, if guide was checked, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="pass">Level pass.</param>
	public bool CheckGuide (int id, string pass)
	{

		// An empty pass skips the level check. Otherwise the text before the first "-" is the
		// level: "3-2" gives 3, and levels below MaxLevelPass return false.
		if (pass != string.Empty) {
			int index = pass.IndexOf ("-");
			int level = int.Parse (pass.Substring (0, index));
			if (level < Global.CRole.MaxLevelPass) {
				return false;
			}
		}
		
		// The preference holds three characters per guide, with the shown flag for a given id at
		// index id*3-1. A missing key or an id of 0 returns false.
		string Guide = PlayerPrefs.GetString ("Guide", "false");
		if (Guide == "false" || id == 0) {
			return false;
		}

		//判断是否第一次开始游戏
		if (Guide [id * 3 - 1].ToString () == "1") {
			return false;
		}
		string strSave = string.Empty;

		bool isSave = false;
		// The string is copied with the character after index id*3-2 replaced by "1". For id 2,
		// index 5 becomes "1", so the next check for id 2 returns false.
		for (int i = 0; i< Guide.Length; i ++) {
			if (i == id * 3 - 2) {
				strSave += Guide[i].ToString();
				isSave = true;
			}else if (isSave){
				isSave = false;
				strSave += "1";
			}else {					
				strSave += Guide[i].ToString();
			}
		}
		
		PlayerPrefs.SetString ("Guide", strSave);
		
		return true;
	}

	public bool isCanScale;
	public bool ChooseToolsGuide;
}
