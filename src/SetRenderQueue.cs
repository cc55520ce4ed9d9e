/*
 * On Awake, sets each renderer material's render queue from the serialized array at the same
 * index; by default only the first gets 3000.
 */
using UnityEngine;

/// <summary>マテリアルのレンダリングを行うクラス</summary>
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
    [SerializeField]
    protected int[] m_queues = new int[] { 3000 };

    protected void Awake ()
    {
        Material[] materials = GetComponent<Renderer>().materials;

        // The loop stops at the shorter array, so extra materials keep their queue and extra
        // values are ignored.
        for (int i = 0; i < materials.Length && i < m_queues.Length; ++i)
        {
            materials[i].renderQueue = m_queues[i];
        }
    }
}
