/*
 * Counts frame time and, once two seconds have passed, loads MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlashPanel : MonoBehaviour
{
    private float m_fTime;


    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= 2f)
        {
            SceneManager.LoadScene("MainScene");
        }
    }
}
