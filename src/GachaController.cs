/*
 * Unity component whose Start and per-frame Update callbacks hold no statements.
 */
using UnityEngine;

public class GachaController : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }
}
