/*
 * Component with no fields, whose constructor and Main method are empty.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class PresentShaker : MonoBehaviour
{
	public PresentShaker()
	{
	}

	public virtual void Main()
	{
	}
}
