/*
 * Plain holder for the type, parameter and message strings of an SDK callback.
 */
using UnityEngine;

public class callBackInfo
{
    public string type;
    public string param;
    public string msg;
}
