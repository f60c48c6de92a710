using UnityEngine;

public class BooksBalanceDebug : MonoBehaviour 
{
	private tk2dTextMesh balanceText;
	
	//Logic implementation.
	void Start () 
	{
		//Find the previously created balance text in order to update it based off
		//of the addition and subtraction of the number of Books.
		balanceText = GameObject.Find("BooksBalance").GetComponent<tk2dTextMesh>();	
	}
	
	//Allows us to add 1000 Books to the total amount of Books.
	public void Add1000Books()
	{
		// Debug helper; adds to the saved Unibill balance, not only to the text.
		Unibiller.CreditBalance("book", 1000);
		balanceText.text = "Balance: " + Unibiller.GetCurrencyBalance("book").ToString();
		Debug.Log("Add 1000 Books");
	}
	
	//Allows us to subtract 1000 Books from the total amount of Books.
	public void Remove1000Books()
	{
		// DebitBalance returns false and changes nothing when fewer than 1000 books are left.
		if(Unibiller.DebitBalance("book", 1000))
		{
			balanceText.text = "Balance: " + Unibiller.GetCurrencyBalance("book").ToString();
			Debug.Log("Remove 1000 Books");
		}
		else {
			Debug.Log("Not Enough Books...");
		}
	}
	
	//Allows us to remove all Books by getting the amount of Books we have
	//and using that amount to remove all Books.
	public void ResetBooks()
	{
		// Debits the whole current balance, so the result is zero.
		Unibiller.DebitBalance("book", Unibiller.GetCurrencyBalance("book"));
		balanceText.text = "Balance: " + Unibiller.GetCurrencyBalance("book").ToString();
		Debug.Log("Reset Books");
	}
}
