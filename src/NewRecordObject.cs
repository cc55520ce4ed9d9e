/*
 * Stays active only if the cached new-record flag is set.
 */
using UnityEngine;

/// <summary>
/// 最高得点を更新した時に表示するGameObject
/// </summary>
public class NewRecordObject : MonoBehaviour 
{
	void Start ()
	{
		gameObject.SetActive (CacheData.Entity.IsNewRecored);
	}
}
