using UnityEngine;

public class BuyEndlessMode : MonoBehaviour 
{
    public string buyText;
    public string cantBuyText;
    bool toggle;
    tk2dTextMesh windowText;
    GameObject openLevel;
    string levelNumber;
    bool canBuy;
    tk2dTextMesh BooksBalance;

    //Logic implementation.
    void Start(){
        windowText = GameObject.Find("BuyEndlessMode/Text").GetComponent<tk2dTextMesh>();
        BooksBalance = GameObject.Find("BooksBalance").GetComponent<tk2dTextMesh>();
        canBuy = false;
    }

    //Displays the windows, which allows the user to buy additional Books.
    public void ShowWindow()
    {
    	Debug.Log("Show Window");
		if (InitUniBill.Instance.unibillSuccess)
		{
			// canBuy records whether the player could afford the unlock when the window opened;
			// CloseWindow logs with it.
			if(Unibiller.GetCurrencyBalance("book") >= StorePrices.Instance.priceBuyEndlessMode)
			{
				windowText.text = buyText;
				canBuy = true;
			}
			else
			{
				windowText.text = cantBuyText;
				canBuy = false;
			}
			windowText.Commit();
		}
		else 
		{
			Debug.Log("Unibill was not init!");
		}
		
    	//The way the buy window is set to pop up. Combining the toggle bool, which
    	//is changed everytime it is clicked, with the two different vectors
    	//(which it is moving to), allows us to display the window.
        if (toggle)
        {
            iTween.MoveTo(gameObject, iTween.Hash(
                "y",930,
                "time",.5f
                ));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash(
                "y", 335,
                "time", .5f
                ));                              
        }      
        toggle = !toggle;
    }
    
    //Purchase
    public void Buy()
    {
    	if (InitUniBill.Instance.unibillSuccess)
    	{
			if(Unibiller.GetCurrencyBalance("book") >= StorePrices.Instance.priceBuyEndlessMode)
			{
				if(Unibiller.DebitBalance("book", StorePrices.Instance.priceBuyEndlessMode))
				{
					GA.API.Design.NewEvent("UnlockEndless:OpenEndless:Confirm", StorePrices.Instance.priceBuyEndlessMode);
			        CloseWindow();
			        Sound.Instance.PlayAudioBuyWithBooks();
			        StoreData.Instance.EndlessModeOpen = true;
			        StoreData.Instance.SaveStoreData(); 
					// Reloads the scene so everything picks up the new endless mode unlock.
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			else 
			{
				// Handlers are added on each attempt; either answer removes both, so they never stack.
				Unibiller.onPurchaseComplete += onPurchased;
				Unibiller.onPurchaseFailed += onFail;
				Unibiller.initiatePurchase(StorePrices.Instance.books2000);
			}
		}
		else 
		{
			Debug.Log("Unibill was not init!");
		}
    }
    
	void onPurchased(PurchasableItem item)
	{
		Debug.Log("Purchase completed: " + item.Id);
		GA.API.Business.NewEvent("UnlockEndless:BuyBooksPack:Confirm", "USD", 1);
		Sound.Instance.PlayAudioBuyBooks();
		windowText.text = buyText;
		windowText.Commit();
		
		// The endless mode is not unlocked here; the player has to press Buy again with the new
		// books.
		BooksBalance.text = "Balance: " + Unibiller.GetCurrencyBalance("book").ToString();
        BooksBalance.Commit();
        
		Unibiller.onPurchaseComplete -= onPurchased;
		Unibiller.onPurchaseFailed -= onFail;
	}
	
	void onFail(PurchasableItem item)
	{
		Debug.Log("Purchase failed: " + item.Id);
		Unibiller.onPurchaseFailed -= onFail;
		Unibiller.onPurchaseComplete -= onPurchased;
	}
    
    //Closes window.
    void CloseWindow()
    {
    	if(canBuy == true)
    	{
    		GA.API.Design.NewEvent("UnlockEndless:OpenEndless:Cancel", StorePrices.Instance.priceBuyEndlessMode);
    	}
    	else
    	{
    		GA.API.Business.NewEvent("UnlockEndless:BuyBooksPack:Cancel", "USD", 1);
    	}
        iTween.MoveTo(gameObject, iTween.Hash(
            "y",930,
            "time",.5f
            ));
        toggle = !toggle;
    }
}
