using UnityEngine;

public class ShowForm : MonoBehaviour
{
	public GameObject clickPosition;
	public Transform[] boxArray;
	
	/// <summary>
	/// Init()
	/// </summary>
	public void Init()
	{
		foreach(Transform box in boxArray)
		{
			string tmpstr = box.name;
			if(tmpstr.Length == 4)
			{
				tmpstr = tmpstr.Substring(3,1);
			}
			else if (tmpstr.Length == 5)
			{
				tmpstr = tmpstr.Substring(3,2);
			}
			box.FindChild("level").GetComponent<UILabel>().text = string.Format(CConstString.Show_LevelName, int.Parse(tmpstr));
		}
		
		Show[] profsList = GetComponentsInChildren<Show>();
		foreach(Show item in profsList)
		{
			item.Init();
		}
	}

	/// <summary>
	/// OnClose
	/// </summary>
	void OnClose()
	{
		Global.audioMgr.PlayAudio("Close", true);
		Global.ShowFormMgr.CloseForm();
		Global.StartFormMgr.OpenForm();
	}
	/// <summary>
	/// OnClickDialogReturn
	/// </summary>
	/// <param name="id">索引</param>
	void OnClickDialogReturn(byte id)
	{
		
	}
	

}
