/*
 * On start, hides every child and then activates a random number of them. The ones chosen are
 * always the first inactive children in child order.
 */
using System.Collections;
using UnityEngine;

public class Fish : MonoBehaviour
{
    private Transform _transform;
    private int random;
    private void Start()
    {
        _transform = transform;

        DeactiveAll();

        // Random.Range with ints excludes the upper bound. With 10 children the count is 1 to 4,
        // and with 2 or 3 children it is Range(1, 1), which returns 1.
        random = Random.Range(1, _transform.childCount / 2);

        for (int i = 0; i < random; i++)
        {
            // GetActiveLeaf returns the first inactive child, so children switch on in order from
            // index 0. It returns null once none remain.
            GameObject temp = GetActiveLeaf();

            if (temp)
            {
                temp.SetActive(true);
            }
        }
    }

    IEnumerator ShowEffect(GameObject temp)
    {
        yield return new WaitForSeconds(Random.Range(1f, 5f));
        temp.SetActive(true);
    }

    private GameObject GetActiveLeaf()
    {
        for (int i = 0; i < _transform.childCount; i++)
        {
            if (!_transform.GetChild(i).gameObject.activeSelf)
            {
                return _transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    private void DeactiveAll()
    {
        for (int i = 0; i < _transform.childCount; i++)
        {
            _transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
