/*
 * Marker component on a skin model holding its name and a material.
 */
using UnityEngine;

public class str_name : MonoBehaviour{
    public string skinName;
    public Material mat_ps;
}
