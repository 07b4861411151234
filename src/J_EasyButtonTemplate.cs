/*
 * Declares an empty MonoBehaviour part with only a default constructor.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class J_EasyButtonTemplate : MonoBehaviour
{
	public J_EasyButtonTemplate()
{
}
}
