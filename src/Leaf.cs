/*
 * On start, hides a random number of this object's child leaves, each time taking the first child
 * still active.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	
	private Transform _transform;
	private int random;
	private GameObject temp;

	void Start(){
		_transform = transform;
		// Int Range excludes its maximum, so 8 children give 4 to 6.
		random = Random.Range(_transform.childCount/2, _transform.childCount-1);
		for (int i = 0; i < random; i++){
			temp = GetActiveLeaf();
			if (temp){
				temp.SetActive(false);
			}
		}
	}

	private GameObject GetActiveLeaf(){
		for(int i=0; i<_transform.childCount; i++){
			if (_transform.GetChild(i).gameObject.activeSelf){
				return _transform.GetChild(i).gameObject;
			}
		}		
		return null;
	}

}
