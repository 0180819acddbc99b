// Replaces NGUI's LanguageSelection: the marker component of a language list.
using UnityEngine;

public class LanguageSelection : MonoBehaviour
{
}
