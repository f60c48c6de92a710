using UnityEngine;

public class BooksBalance : MonoBehaviour 
{
	private tk2dTextMesh Books;
	
	//Logic implementation.
	void Start () 
	{
		//Gets the tk2dTextMesh and sets it to the Books, so we can set the Books amount as text.
		Books = gameObject.GetComponent<tk2dTextMesh>();
		// Read once at start, so it does not update when the balance changes later.
		Books.text = "Balance: " + Unibiller.GetCurrencyBalance("book").ToString();
		Books.Commit();
	}
}
