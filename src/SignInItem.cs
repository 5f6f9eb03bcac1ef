using UnityEngine;

public class SignInItem : MonoBehaviour
{
    public GameObject m_obj1;
    public GameObject m_obj2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unclaimed look.
    /// </summary>
    public void Init()
    {
        m_obj1.SetActive(true);
        m_obj2.SetActive(false);
    }

    /// <summary>
    /// Claimed look.
    /// </summary>
    public void Finish()
    {
        m_obj1.SetActive(false);
        m_obj2.SetActive(true);
    }
}
