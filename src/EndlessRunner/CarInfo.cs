/*
 * Holds a shop car's text labels and its three button objects. The setters write the text and keep
 * the value for the getters, and the option methods show or hide one child. SetCarRate parses the
 * string as an integer before showing it, and SetCarHealth shows value times 100 with no decimals,
 * so 1.4 gives "140". SetCarTitle stores the state and picks its title, so 2 shows "SELECTED".
 */
using UnityEngine;

namespace EndlessRunner
{
	/// <summary>
	/// A shop car's labels and its BuyBtn, SelectBtn and PlayBtn children.
	/// </summary>
	public class CarInfo : MonoBehaviour
	{
		public TextMesh tempName;
		public TextMesh tempRate;
		public TextMesh tempHealth;
		public TextMesh tempTitle;
		public GameObject tempPrice;

		public GameObject tempBuyBtn;
		public GameObject tempSelectBtn;
		public GameObject tempPlayBtn;

		// Titles by state: 0 locked, 1 next to buy, 2 selected, 3 owned.
		private string[] TITLE = { "LOCKED", "BUY NOW", "SELECTED", "OWNED" };

		private int carRate;
		private int state;
		private bool isUnLock;

		public void SetCarName(string value)
		{
			tempName.text = value;
		}

		public void SetCarRate(string value)
		{
			carRate = int.Parse(value);
			tempRate.text = value;
		}

		public int GetCarRate()
		{
			return carRate;
		}

		public void SetCarHealth(float value)
		{
			tempHealth.text = (value * 100).ToString("0");
		}

		public void SetCarTitle(int value)
		{
			state = value;
			tempTitle.text = TITLE[value];
		}

		public int GetState()
		{
			return state;
		}

		public void BuyOption(bool flag)
		{
			tempBuyBtn.SetActive(flag);
		}

		public void SelectOption(bool flag)
		{
			tempSelectBtn.SetActive(flag);
		}

		public void PlayOption(bool flag)
		{
			tempPlayBtn.SetActive(flag);
		}

		public void PriceOption(bool flag)
		{
			tempPrice.SetActive(flag);
		}

		public void SetIsUnLock(bool flag)
		{
			isUnLock = flag;
		}

		public bool GetIsUnLock()
		{
			return isUnLock;
		}

		public void BuyNoCoin(Sprite sprite)
		{
			tempBuyBtn.GetComponent<SpriteRenderer>().sprite = sprite;
		}
	}
}
