/*
 * A quest station that needs specific held items placed on ghost slots and, optionally, a coin
 * payment before it counts as activated. On interaction, ActivateObject takes payment if needed
 * and moves matching items from the player's hands onto empty ghosts, then FinalCheck sets
 * Activated and calls the effect hooks that subclasses override. Placement state is saved to
 * PlayerPrefs under ID whenever Data_PersistenceChecker raises PrefsSaver, and is restored in
 * Start. The order of Objects_Need is the saved order, so reordering it remaps existing saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_Object : Activatable_Quest_Object
{
    /// <summary>
    /// Each entry pairs an item Id with the ghost transform the item is parented to when placed; a
    /// ghost with any child counts as filled.
    /// </summary>
    [SerializeField] public Requered_Object[] Objects_Need;
    [System.Serializable]
    public struct Requered_Object
    {
        [SerializeField] public string Id;
        [SerializeField] public Transform GhostOfObject;
        [SerializeField] public Transform Object_Reference;
    }
    public int Requered_Nuts_Amount;
    private bool NutsGetted;
    public CanvasGroup NutCoin;
    [Header("For Saving")]
    public string ID;
    /// <summary>
    /// Holds one character per required object, '1' for filled and '0' for empty.
    /// </summary>
    private string value_forsave = string.Empty;
    private int value_coins = 0;
    protected int Builded = 0;
   public void Start()
   {
        LoadPrefs();
        // Subscribing in Start writes this station's state each time the global save event fires.
        Data_PersistenceChecker.PrefsSaver += SavePrefs;
   }
   public void SavePrefs()
   {
        value_forsave = string.Empty;
      // Example: three slots with the first and third filled produce "101".
      for (int i = 0; i < Objects_Need.Length; i++)
      {
            if (Objects_Need[i].GhostOfObject.childCount > 0)
            {
                value_forsave += "1";
            }
            else
            {
                value_forsave += "0";
            }
      }
        // The coin flag is 1 when already paid or when no payment is required, and 0 only while a
        // positive price is unpaid.
        if (NutsGetted)
        {
            value_coins = 1;
        }
        else if (Requered_Nuts_Amount > 0)
        { value_coins = 0; }
        else
        {
            value_coins = 1;
        }
        // The build count is stored only for Buildable_Stuff subclasses.
        if (this is Buildable_Stuff)
        {
            PlayerPrefs.SetInt(ID + "_Build", Builded);
        }
        PlayerPrefs.SetString(ID, value_forsave);
        PlayerPrefs.SetInt(ID + "_coin", value_coins);

   }
   public void LoadPrefs()
   {
        // Without a saved key, the current scene state is written immediately so later loads find
        // one.
        if (PlayerPrefs.HasKey(ID))
        {
            value_forsave = PlayerPrefs.GetString(ID);
            // Character i restores slot i, so the saved string must not be longer than
            // Objects_Need; slots past a shorter string keep their scene state.
            for (int i = 0; i < value_forsave.Length; i++)
            {
                if (value_forsave[i] == '1')
                {
                    // Restoring a slot repeats a placement: the item is reparented under its
                    // ghost, told it is placed, and the ghost mesh is hidden.
                    Objects_Need[i].Object_Reference.SetParent(Objects_Need[i].GhostOfObject);
                    Objects_Need[i].Object_Reference.GetComponent<CommonObject>().Placed();
                    Objects_Need[i].GhostOfObject.GetComponent<Renderer>().enabled = false;
                }
                
            }
            value_coins = PlayerPrefs.GetInt(ID + "_coin");
            // Same rule as saving: a station with no price counts as paid even when the stored
            // flag is 0.
            if (value_coins == 1)
            {
                NutsGetted = true;
            }
            else if (Requered_Nuts_Amount > 0)
            {
                NutsGetted = false;
            }
            else
            {
                NutsGetted = true;
            }
            FinalCheck();
        }
        else
        {
            SavePrefs();
        }
    }
  
    public override void GiveObjectBack()
    {
     
        base.GiveObjectBack();

        // Only the first filled slot in array order is handed back per call; its ghost is shown
        // again and completion is rechecked.
        for (int i = 0; i < Objects_Need.Length; i++)
        {
            if (Objects_Need[i].GhostOfObject.childCount > 0)
            {
                Objects_Need[i].Object_Reference.GetComponent<CommonObject>().Lose();
                Objects_Need[i].GhostOfObject.GetComponent<Renderer>().enabled = true;
                FinalCheck();
                break;
            }
        }
    }
	
    public override void ActivateObject()
	{
        base.ActivateObject();
        CheckForCompletetion();
	}
    public override void ShowNutCoins()
    {
        // The price shows only while unpaid and when a NutCoin group is assigned; the UI camera is
        // switched on to render it.
        if (!NutsGetted && NutCoin != null)
        {
            NutCoin.GetComponentInChildren<Text>().text = Requered_Nuts_Amount.ToString();
            NutCoin.alpha = 1;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = true;
        }
    }
    public override void CloseNutCoins()
    {
        if (NutCoin != null)
        {
            NutCoin.alpha = 0;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = false;
        }
    }
	
    public void FinalCheck()
	{
        // Activated needs every ghost to hold a child and the coins paid; with an empty
        // Objects_Need, payment alone decides.
        bool FinalCheck = true;
		
		for (int i = 0; i < Objects_Need.Length; i++)
		{
            if (Objects_Need[i].GhostOfObject.childCount == 0)
            {
                FinalCheck = false;
                break;
            }
		}
		
		if (FinalCheck)
        { FinalCheck = NutsGetted; }
		
		if (FinalCheck)
		{
            ShowEffectOfActivation();
            
        }
        else
		{
            ShowEffectOfDeActivation();
        }

        Activated = FinalCheck;
		
		

	}
	
    private void CheckForCompletetion()
	{
        // Payment is tried before any item matching, so coins can be taken on a visit that places
        // nothing.
        if (!NutsGetted)
        {
            if (Requered_Nuts_Amount > 0)
            {
                if (!NutsGetted)
                {
                    CheckForNuts();
                }
            }
            else
            { NutsGetted = true; }
        }
        CommonObject RightHand = null;
		CommonObject LeftHand = null;

		// Child 0 of each hand holder is skipped; the child at index 1 is treated as the held
		// item.
		if (PlayerNearby.GetComponent<Player_Movement>().HandHolderRight.childCount > 1)
		{
            RightHand = PlayerNearby.GetComponent<Player_Movement>().HandHolderRight.GetChild(1).GetComponent<CommonObject>();
		}
		
		if (PlayerNearby.GetComponent<Player_Movement>().HandHolderLeft.childCount > 1)
		{
            LeftHand = PlayerNearby.GetComponent<Player_Movement>().HandHolderLeft.GetChild(1).GetComponent<CommonObject>();
		}
        // Empty hands play the deny animation, but the loop still runs, finds nothing, and
        // FinalCheck follows.
        if (LeftHand == null&&RightHand==null)
        {
            PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
        }
        // Each entry takes at most one item and only while its ghost is empty; a hand is set to
        // null once its item is placed, so it cannot fill a second slot.
        foreach (Requered_Object Request in Objects_Need)
        {
            if (RightHand!=null&&Request.Id == RightHand.ID)
            {
                if (Request.GhostOfObject.childCount == 0)
                {
                    
                    // Hand 2 is emptied for the right hand and hand 1 for the left.
                    PlayerNearby.GetComponent<Player_Movement>().EmptyHand(2);
                    RightHand.transform.SetParent(Request.GhostOfObject);
                    RightHand.Placed();
                    RightHand = null;
                    Request.GhostOfObject.GetComponent<Renderer>().enabled = false;
                }
            }
            if (LeftHand != null && Request.Id == LeftHand.ID)
            {
                if (Request.GhostOfObject.childCount == 0)
                {
                    
                    PlayerNearby.GetComponent<Player_Movement>().EmptyHand(1);
                    LeftHand.transform.SetParent(Request.GhostOfObject);
                    LeftHand.Placed();
                    LeftHand = null;                   
                    Request.GhostOfObject.GetComponent<Renderer>().enabled = false;
                }
            
            }
            // Checked after each entry, so while any held item is still unmatched, deny plays and
            // Activated is cleared; FinalCheck below recomputes Activated afterwards.
            if (RightHand!=null||LeftHand!=null)
            {
                PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
                Activated = false;
            }
         }
		FinalCheck();
	}
	protected virtual void ShowEffectOfActivation()
	{
		
	}
	protected virtual void ShowEffectOfDeActivation()
	{
		
    }
    private void CheckForNuts()
    {
        if (!NutsGetted)
        {
            // Coins are deducted only when the balance covers the full price; otherwise the deny
            // panel shows and NutsGetted stays false.
            if (GameData_Saver.Coins_Amount_Local >= Requered_Nuts_Amount)
            {
                GetComponent<AudioSource>().Play();
                PlayerStats.MinusGaika(Requered_Nuts_Amount);
                NutsGetted = true;
                CloseNutCoins();
            }
            else
            {
                PlayerStats.ShowGaikaDeny();
            }
        }
    }
}
