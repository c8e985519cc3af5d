/*
 * Handles map entrance events such as chest, teleport, lockeddoor, key, hideItem and Export, most
 * of which take the MapEnterance. It moves the role between rooms, opens locked doors, shows the
 * win form at the exit and awards hidden items. flag1 and aim are set when the role reaches a
 * chest, key or hidden item, and chestOff, keyAway and moveAway clear flag1. GetHidder and
 * OnMouseDown act only while flag1 is set. A return to the previous room first opens a tips
 * dialog, and its buttons are passed the names OnClickYes, OnClickYes2 or OnClickNo as strings.
 */
using UnityEngine;

public class TriggarObject : MonoBehaviour
{
    /// <summary>
    /// True while a chest, key or hidden item can be collected; GetHidder and OnMouseDown check it.
    /// </summary>
    public bool flag1;
    public string aim;
    public string NeedID = "";
	private bool isPass;

	void Start ()
	{
	}

    void Update()
    {
    }

    #region 新手引导 开始
    void treasureGuide()
    {
        // The dialog opens after 0.12 s, and only in the room whose parent is named 0-1(Clone).
        Invoke("OpenDialog", 0.12f);
        
    }

    void OpenDialog()
    {
        if (transform.parent.name == "0-1(Clone)")
        {
            Global.NewbinGuideMgr.TreauresGuide.OpenClickValuedBox();
        }
    }

    void treasureGuideOff()
    {
    }
    #endregion

    /// <summary>
    /// Saves the entrance's target in aim so that GetHidder can record it; chestOff clears flag1
    /// but leaves aim as it is.
    /// </summary>
    void chest(MapEnterance me)
    {
        flag1 = true;
		aim = me.aim;
    }

    void chestOff()
    {
        flag1 = false;
    }

    private MapEnterance returnEntrance;
    void teleport(MapEnterance me)
    {
        // Going back to the previous room asks for confirmation first. The teleport then continues
        // in OnClickYes, using the entrance saved in returnEntrance.
        if (me.aim == Global.SceneMgr.LastRoomName)//返回到上一个房间
        {
            returnEntrance = me;

            Global.EasyTouchFormMgr.CloseForm();
            // Stops the role and plays its stand animation before pausing, so it is not left
            // moving under the dialog.
            Global.RoleMgr.roleControl.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
            Pause.isPause = true;

            Global.TipsFormMgr.OpenForm(gameObject, "您確定要返回？", true, "確定", "OnClickYes", "取消", "OnClickNo");
            return;
        }

        // LastRoomName is updated before leaving, so taking the matching entrance back from the
        // next room brings up the confirmation.
        Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;

        // Converts the entrance's map position to scene units with the block size: dis1 =
        // -35*(x-y)/100 and dis2 = 0.42 + 20*(x+y)/100. For x=3, y=1 this gives (-0.7, 1.22).
        float dis1 = -(SceneManager.BlockWidth / 2f) *(me.position.x - me.position.y) / 100;
        float dis2 = 0.42f +
                     SceneManager.BlockHeight / 2f * (me.position.y + me.position.x) / 100;

        // The old room is cleared as a same-scene transfer, then SceneInit loads aim. The same
        // position goes to the loading form and to the role model straight away.
        Global.SceneMgr.DestroyScence(false);
        Global.SceneMgr.SceneInit(me.aim, new Vector3(dis1, dis2, 0), false);
        Global.SceneMgr.loadingForm.giveRolePosition = new Vector3(dis1, dis2, 0);
        Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(dis1, dis2, 0);
    }

    /// <summary>
    /// Performs the same transfer as teleport, using the entrance saved before the dialog opened.
    /// </summary>
    private void OnClickYes()
    {
        Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;

        float dis1 = -(SceneManager.BlockWidth / 2f) * (returnEntrance.position.x - returnEntrance.position.y) / 100;
        float dis2 = 0.42f +
                     SceneManager.BlockHeight / 2f * (returnEntrance.position.y + returnEntrance.position.x) / 100;

        Global.SceneMgr.DestroyScence(false);
        Global.SceneMgr.SceneInit(returnEntrance.aim, new Vector3(dis1, dis2, 0), false);
        Global.SceneMgr.loadingForm.giveRolePosition = new Vector3(dis1, dis2, 0);
        Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(dis1, dis2, 0);
    }

    private MapEnterance returnDoorEntrance;
    private void OnClickYes2()
    {
        Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;

        float dis1 = -(SceneManager.BlockWidth / 2f) * (returnDoorEntrance.position.x - returnDoorEntrance.position.y) / 100;
        // Unlike teleport, the door return adds no 0.42 to dis2 and does not call DestroyScence
        // itself; SceneInitLater still destroys the old scene.
        float dis2 = SceneManager.BlockHeight / 2f * (returnDoorEntrance.position.y + returnDoorEntrance.position.x) / 100;

        Global.SceneMgr.SceneInit(returnDoorEntrance.aim, new Vector3(dis1, dis2, 0), false);
        Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(dis1, dis2, 0);
    }

    private void OnClickNo()
    {
        // Cancelling resumes play and reopens the touch controls that were closed when the dialog
        // opened.
        Pause.isPause = false;
        Global.EasyTouchFormMgr.OpenForm(false, false);
    }


    void hideItem(MapEnterance me)
    {
        flag1 = true;
        aim = me.aim;
    }

	//st表示“主界面”中的“到了出口上的感应”
    void Export()
    {
        // The exit ends the level only after the final treasure has been collected; otherwise
        // nothing happens.
        if (Global.RoleMgr.isGetFinalTreasure)
        {
            Global.WinFormMgr.OpenForm();
            Pause.isPause = true;
            Global.MainFormMgr.CloseForm();
            
            Global.EasyTouchFormMgr.CloseForm();
        }
    }

    //lockeddoor+lockeddoorexit：进入一个门触发开门，退出这个门再判断门是否关闭
    void lockeddoor(MapEnterance me)
    {
        // With the key, a door whose State is not 2 is asked to open, and a door in State 2 takes
        // the role through to aim.
        if (Global.CRole.KeyExist(me.NeedID)) //有钥匙
        {
            LockedDoor ld = me.gameObject.GetComponentInChildren<LockedDoor>();
            if (ld == null)
            {
                return;
            }

            if (ld.State != 2) //门不是开启状态
            {
                ld.SetClick(true, me);
                
            }
            else
            {
                if (me.aim == Global.SceneMgr.LastRoomName)//返回到上一个房间
                {
                    returnDoorEntrance = me;

                    Global.EasyTouchFormMgr.CloseForm();
                    Global.RoleMgr.roleControl.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
                    Pause.isPause = true;

                    // Returns through a door use OnClickYes2 and returnDoorEntrance, so they keep
                    // their own saved entrance apart from teleport returns.
                    Global.TipsFormMgr.OpenForm(gameObject, "您確定要返回？", true, "確定", "OnClickYes2", "取消", "OnClickNo");
                    return;
                }

                Global.SceneMgr.LastRoomName = Global.SceneMgr.SceneNameNow;

                float dis1 = -(SceneManager.BlockWidth / 2f) * (me.position.x - me.position.y) / 100;
                // Uses the same conversion as teleport but without the 0.42 offset.
                float dis2 = SceneManager.BlockHeight / 2f * (me.position.y + me.position.x) / 100;

                Global.SceneMgr.SceneInit(me.aim, new Vector3(dis1, dis2, 0), false);
                Global.RoleMgr.RoleModel.transform.localPosition = new Vector3(dis1, dis2, 0);
            }
        }
        // Reached without the key, after asking a closed door to open, or after a direct transfer;
        // the two returns above skip it. The entrance must have an AniDoor child.
        AniDoor aniDoorScript = me.gameObject.GetComponentInChildren<AniDoor>();
        aniDoorScript.OpenDoor();
    }
    void lockedoorexit(MapEnterance me)
    {
        LockedDoor ld = me.gameObject.GetComponentInChildren<LockedDoor>();
        if (ld == null)
        {
            return;
        }

        // Leaving the door area clears the click state that lockeddoor set.
        ld.SetClick(false, null);
    }

    void key(MapEnterance me)
    {
        flag1 = true;
        aim = me.aim;
    }

    void moveAway()
    {
        flag1 = false;
    }

    void keyAway()
    {
        flag1 = false;
    }

    void GetHidder()
    {
        // Ignored while paused, so open dialogs and active tool use block collecting hidden items.
        if (Pause.isPause)
        {
            return;
        }
        if (flag1)//最好直接播放最终方案.mp3，不要判断类型播放
        {
			Global.audioMgr.PlayAudio("HideItem", true, false);
            // The first hidden item found in room 0-1 also ends the treasure tutorial, and only
            // that once.
            if (transform.parent.name == "0-1(Clone)" &&
                Global.NewbinGuideMgr.TreauresGuide != null &&
                Global.NewbinGuideMgr.TreauresGuide.isFirstHide)
            {
                Global.NewbinGuideMgr.TreauresGuide.isFirstHide = false;
                Global.NewbinGuideMgr.TreauresGuide.RemoveTreasureGuide();
            }
            
            int level = Global.CRole.LevelInfo[0].PlayingLevel;
            RAwardData data = Global.ReadFormDataMgr.GetAwardDataByLevelID((ushort)level);
            int odds1 = data.AwardOdds1; //概率1
            int odds2 = data.AwardOdds2; //概率2
            int odds3 = data.AwardOdds3; //概率3
            int id1 = data.AwardId1;
            int id2 = data.AwardId2;
            int id3 = data.AwardId3;
            // Cumulative thresholds over a roll of 1 to 100: with odds 50, 30 and 20, rolls 1-50
            // give id1, 51-80 give id2 and 81-100 give id3.
            int threshold1 = odds1; //概率1
            int threshold2 = odds1 + odds2; //概率2
            int threshold3 = 100; //概率3

            int id = 0;
            int roll = Random.Range(1, 101);
            // When odds1 + odds2 equal 100, id3 is never picked; otherwise rolls above odds1 +
            // odds2 pick id3.
            if (threshold2 == threshold3)
            {
                if (roll >= 1 && roll <= threshold1)
                {
                    id = id1;
                }
                else if (roll > threshold1 && roll <= threshold2)
                {
                    id = id2;
                }
            }
            else
            {
                if (roll >= 1 && roll <= threshold1)
                {
                    id = id1;
                }
                else if (roll > threshold1 && roll <= threshold2)
                {
                    id = id2;
                }
                else if (roll > threshold2 && roll <= threshold3)
                {
                    id = id3;
                }
            }

            // Ids 1, 2, 4 and 5 are passed to IM.AddItme. Any other id, including 0, adds nothing
            // there but is still put in AwardList and counted in TreasureEvaluate.
            switch (id)
            {
                //id为1代表获得现金
                case 1:
                    Global.DataMgr.IM.AddItme(1, 1);
                    break;
                //id为2代表获得珍珠
                case 2:
                    Global.DataMgr.IM.AddItme(1, 2);
                    break;
                //id为4代表获得钻石
                case 4:
                    Global.DataMgr.IM.AddItme(1, 4);
                    break;
                case 5:
                    Global.DataMgr.IM.AddItme(1, 5);
                    break;
            }
            Global.RoleMgr.AwardList.Add(id);
            Global.RoleMgr.TreasureEvaluate++;

			Global.SceneMgr.addHideItemEff(this);

            // aim holds the room either as three characters with a single-digit number at each end
            // or as four with a two-digit first number. Both numbers are made zero-based: "2-3"
            // passes (1, 2) and "12-3" passes (11, 2). Any other length records nothing.
            if (aim.Length == 3)
            {
                Global.DataMgr.ModefyHideItemData((int.Parse(aim.Substring(aim.Length - 3, 1)) - 1),(int.Parse(aim.Substring(aim.Length - 1, 1)) - 1));
            }
			else if(aim.Length == 4)
			{
				Global.DataMgr.ModefyHideItemData((int.Parse(aim.Substring(0,2)) - 1), (int.Parse(aim.Substring(3,1)) - 1));
				
			}

            // Deactivating the object keeps it from being collected again.
            gameObject.SetActive(false);
        }
    }

    //点击道具触发效果
    void OnMouseDown()
    {
        if (Pause.isPause)
        {
            return;
        }

        if (flag1)
        {
            // Needs a MapEnterance on this object. Only the 钥匙 and 宝箱 cases respond to a click;
            // 隐藏物品 and 通过物品 do nothing here.
            switch (gameObject.GetComponent<MapEnterance>().eventType)
            {
                 //防穿越：屏幕内任意点击才触发，防止突发事件
                case MapEnterance.type.隐藏物品:
                    break;
                 //防穿越，钥匙在点击屏幕后生成，关闭就行
                case MapEnterance.type.钥匙:
                      // A clicked key only plays the hide effect and deactivates its object.
                      Global.SceneMgr.addHideItemEff(this);
                      gameObject.SetActive(false);
                      break;
			     //防穿越，宝箱屏幕内任意点击就触发
				case MapEnterance.type.宝箱:
                	  Global.audioMgr.PlayAudio("baoxiang",true,false);
                      // A clicked chest plays its sound and opens the steal form.
                      Global.StealMgr.OpenForm(false);
                      break;
                //防穿越，通过物品通过角色生成，不需修改
				case MapEnterance.type.通过物品:
                    break;
            }
        }
    }
}
