// Replaces NGUI's UIButtonActivate: a button's target GameObject and the active state a click
// gives it.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;
}
