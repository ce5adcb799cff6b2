/*
 * Integer variation id that ToggleGroupControl reads from a toggle when it turns on.
 */
using UnityEngine;

public class ToggleValue : MonoBehaviour {
    public int toggleValue;
}
