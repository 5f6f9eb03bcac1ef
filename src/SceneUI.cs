/*
 * Finds the money text under SceneObject/UIParent at start, then each frame writes the player's
 * money with commas, followed by the unit suffix from Formula.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneUI : MonoBehaviour
{
	private Transform m_uiParent;

	// 左上角
	private Text m_textMoney;

	private void Start()
	{
		m_uiParent = GameObject.Find("SceneObject/UIParent").transform;
		m_textMoney = m_uiParent.Find("UITextMoney").GetComponent<Text>();
	}

	void Update()
	{
		long money = PlayerData.Instance.pMoney;

		string unit = Formula.GetStringMoneyCodes(money);

		m_textMoney.text = Formula.AddCommaMoney(money) + unit;
	}
}
