using UnityEngine;

public class LevelTests
{
    [Fact]
    public void Explore()
    {
        Harness.Start();
        GameObject p = Resources.Load("Prefabs/Model/RoleModel") as GameObject;
        RoleControl rc = p.GetComponents<RoleControl>()[0];
        System.Console.WriteLine("boxModel " + (rc.boxModel == null) + " roleAnim " + (rc.roleAnim == null));
        GameObject c = Object.Instantiate(p) as GameObject;
        RoleControl rc2 = c.GetComponents<RoleControl>()[0];
        System.Console.WriteLine("boxModel " + (rc2.boxModel == null) + " roleAnim " + (rc2.roleAnim == null));
    }
}
