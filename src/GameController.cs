/*
 * Declares an empty behaviour with no fields or methods.
 */
using MG.Enums;
using UnityEngine;

public class GameController : MonoBehaviour
{
}
