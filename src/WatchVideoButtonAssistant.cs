/*
 * Component whose Start and Update methods contain no statements.
 */
using UnityEngine;


public class WatchVideoButtonAssistant : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
