using System.Collections.Generic;
using UnityEngine;

public class PlayTests
{
    [Fact]
    public void Scratch()
    {
        Harness.Start();
        Harness.Form<CartoonForm>("CartoonForm").SendMessage("OnClickSkip");
        Engine.Step(0.2f);
        Global.EasyTouchFormMgr.OpenForm(false, false);
        Global.RoleMgr.LoadRoleModel(new Vector3(0, 1, 0));
        Engine.Step(0.2f);
        Vector3 p0 = Global.RoleMgr.RoleModel.transform.position;
        EasyJoystick stick = null;
        foreach (EasyJoystick j in Object.FindObjectsOfType<EasyJoystick>()) if (j.name == "New joystick") stick = j;
        stick.SetAxis(new Vector2(1, 0));
        Engine.Step(0.1f);
        System.Console.WriteLine("vel " + Global.RoleMgr.RoleModel.GetComponent<Rigidbody2D>().velocity + " " + Global.RoleMgr.RoleModel.transform.position + " enabled " + stick.enabled + " rc " + (Global.RoleMgr.roleControl != null));
        Host.Execute("joystick 1 0 1");
        Vector3 p1 = Global.RoleMgr.RoleModel.transform.position;
        System.Console.WriteLine("p0 " + p0 + " p1 " + p1 + " path " + Global.RoleMgr.rolePath.Count + " X " + Global.CRole.PlayerPosX);
        foreach (System.Exception e in Engine.Exceptions) System.Console.WriteLine(e);
        Assert.Empty(Engine.Exceptions);
    }
}
