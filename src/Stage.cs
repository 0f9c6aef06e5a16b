/*
 * Progress flags for one stage; new stages start locked and not completed.
 */
using UnityEngine;

[System.Serializable]
public class Stage
{
	public bool locked = true;
	public bool completed;
}
