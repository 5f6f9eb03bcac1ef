/*
 * Declares a component whose Awake and Update bodies are empty, so it adds no behaviour.
 */
using UnityEngine;

public class SceneManage : MonoBehaviour
{

	#region private function

	void Awake()
	{
	}
	
	void Update()
    {
        
	}

	#endregion
}
