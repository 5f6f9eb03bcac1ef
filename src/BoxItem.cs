using UnityEngine;

/// <summary>
/// Reward box standing in a waiting slot; a tap opens it through its callback.
/// </summary>
public class BoxItem : MonoBehaviour
{
	public delegate void CallBack();

	#region private parameter

	private CallBack m_callBack;

	#endregion

	#region public function

	public void SetCallBack(CallBack _cb)
	{
		m_callBack = _cb;
	}

	#endregion

	#region private function

	private void OnMouseDown()
	{
		if (GlobalMgr.Instance.pStopGame)
		{
			return;
		}

		if (m_callBack != null)
		{
			m_callBack();
		}
		Destroy(gameObject);
	}

	#endregion
}
