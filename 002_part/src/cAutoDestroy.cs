/*
 * Destroys its GameObject once FixedUpdate has counted m_DestroyFrame physics steps.
 */
using UnityEngine;

public class cAutoDestroy : MonoBehaviour
{
    public int m_DestroyFrame;
    private int m_FrameCnt;
	
    void FixedUpdate()
	{
        ++m_FrameCnt;
        if (m_FrameCnt == m_DestroyFrame)
        {
            DestroyObject(gameObject);
        }
	}
}
