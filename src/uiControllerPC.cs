/*
 * Component with no behaviour of its own.
 */
using UnityEngine;

public class uiControllerPC : MonoBehaviour
{
}
