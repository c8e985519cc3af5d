/*
 * Forwards NGUI input to target. A click sends the message in name with index; when isPress is
 * set, each press and release sends isDown instead.
 */
using UnityEngine;

public class IndexMgs : MonoBehaviour {
    public GameObject target;
    public bool isPress;
    public string name;
    public byte index;
    private void Start () {
    }
    private void OnClick () {
        if (target != null && !isPress) {
            target.SendMessage(name, index);
        }
    }
    private void OnPress ( bool isDown ) {
        if (target != null && isPress) {
            target.SendMessage(name, isDown);
        }
    }
    private void Update () {
    }
}
