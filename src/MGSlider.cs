/*
 * Moves a scrollable container and its slider thumb (this object) with mouse input. Pressing on
 * the thumb, found by a 3D raycast hitting an object named "1", drags the thumb and moves
 * MG_Container to match. Pressing on the container's 2D collider drags the container and moves the
 * thumb through SliderVal. PodesiMoreGamesWWW.pomRangeY sets the scroll range, and releasing the
 * button ends both drags.
 */
using UnityEngine;

public class MGSlider : MonoBehaviour

{
	
	public GameObject MeniMoreGames;
	public float MaxPosY = 17f;			// MAX pozicija klizaca
	public float MinPosY = 0;			
	private bool isSliderOver = false;
	private bool isContainerOver = false;
	private Transform mg_holder;
	private Transform mg_slider;
	private Vector3 contMouseClick= Vector3.zero;
	private Vector3 contMouseClickPos = Vector3.zero;
	public float _SliderVal = 0;
	public static float distance = 0;
	private string rez = string.Empty;
	private float pom = 0;
	// Property definition
	public float SliderVal
	{
		get
		{
			
			return _SliderVal;
		}
		// Maps a value from 0 to 1 onto the thumb's y, from MaxPosY down to MinPosY. With the
		// defaults 17 and 0, value 0.5 gives 8.5, less the pom left by the previous set. The thumb
		// moves only while newY is above MinPosY.
		set
		{
			try
			{
				_SliderVal = value;
				float newY = (MaxPosY) - value * (MaxPosY - MinPosY) - pom;
				if(newY >MinPosY)
				{
					if(newY<0)
					{
						pom = 2f;
					}else
					{
						pom = 0f;
					}
					
					Vector3 tmp = this.transform.localPosition;
					this.transform.localPosition = new Vector3(tmp.x, newY,  tmp.z);
				}
			}catch
			{
				
				Debug.Log ("Uhvacen exception");
			}
		}
	}
	
	// initialization
	void Start () {
		
		mg_holder = MeniMoreGames.transform.Find("MG_Container");
		mg_holder.gameObject.transform.position = new Vector3(1.2f, 1, -3);
		mg_slider = MeniMoreGames.transform.Find("1");
		
	}
	void Update ()
	{
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// isContainerOver is still false on a fresh press, so the raycast runs first. A hit on
			// the slider then skips the container test below.
			if (!isContainerOver)
			{	// Kada kritim na slider postavljam ispravnost isSlider na true
				// az zbog rada metode RaycastFunct ovde nesme da bude else
				
				rez = RaycastFunct(Input.mousePosition);
				if(rez=="1")
				{
					Debug.Log("Slider");
					isSliderOver=true;
					
				}
			}
			
			// Kada kritim na MG_Container (bilo koji drugi dsem sliderr) vrsim
			// vezivanje klizaca za tacku na koju klikujem
			if (!isSliderOver)
			{
				isContainerOver = mg_holder.GetComponent<Collider2D>().OverlapPoint(mousePosition);
				if (isContainerOver)
				{
					// bug za
					// redje se brzo desava klik na Slider a ne detektuje se first if (!isContainerOver)
					contMouseClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// A container above 16 is snapped to 18 before its start position is recorded,
					// so the drag begins from the snapped place.
					if(mg_holder.localPosition.y>16)
					{
						Debug.Log("Vece od 16 ");
						mg_holder.localPosition = new Vector3(1.2f, 18, 0);
					}else
					{
						Debug.Log("Nije vece od 16");
					}
					contMouseClickPos = mg_holder.localPosition;
					Debug.Log("Minimalna pozicija MG_CONTORLER: " + mg_holder.localPosition.y);
				}
			}
			
		}
		
		
		// -------------------------------------------
		// Kada kritim na slider - meni se ne pomera
		//--------------------------------------------
		if (isSliderOver)
		{
			float y = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).y + 1.3f;
			Debug.Log("Pomeranje klizaca posY: " + y);
			
			if (y > MaxPosY) y = MaxPosY;
			if (y < MinPosY) y = MinPosY;
			
			this.transform.localPosition = new Vector3(3.2f, y, -3f);
			// This reduces to (MaxPosY - y)/(MaxPosY - MinPosY), so y 17 gives 0 and y 0 gives 1.
			// With pomRangeY 20 and value 0.5, the container goes to 20*0.5/2+1.5 = 6.5.
			_SliderVal = (MaxPosY - MinPosY  + (MinPosY - this.transform.localPosition.y))/(MaxPosY - MinPosY);
			if(PodesiMoreGamesWWW.pomRangeY>0)
			{
				mg_holder.localPosition = new Vector3(1.2f, PodesiMoreGamesWWW.pomRangeY*_SliderVal/2+1.5f, -3);
				Debug.Log("POMERANJE KLIZACA : " + PodesiMoreGamesWWW.pomRangeY * _SliderVal);
			}
		}
		
		// -------------------------------------------
		// Kada kritim na MG_Container - pomerico slider
		//--------------------------------------------
		if (isContainerOver)
		{
			
			
			float destY = (Camera.main.ScreenToWorldPoint(Input.mousePosition)).y - contMouseClick.y;
			distance = Mathf.Abs(destY);
			
			
			float y = contMouseClickPos.y + destY;
			
			if(y>PodesiMoreGamesWWW.pomRangeY)
				y = PodesiMoreGamesWWW.pomRangeY;
			
			if(y<0)
				y=0;
			// Drags of one unit or less leave the container where it is, so a tap does not scroll
			// it.
			if(distance>1f)
				mg_holder.localPosition = new Vector3(1.2f, y, -3);
			
			// The container's fraction of pomRangeY, clamped to 0..1, goes through the SliderVal
			// setter to move the thumb. The container is then set to pomRangeY times that
			// fraction.
			float fraction = mg_holder.localPosition.y/PodesiMoreGamesWWW.pomRangeY;
			if(fraction > 1)
				fraction = 1;
			if(fraction<0)
				fraction =0;
			SliderVal = fraction;
			if(PodesiMoreGamesWWW.pomRangeY>0)
			{
				mg_holder.localPosition = new Vector3(1.2f, PodesiMoreGamesWWW.pomRangeY*_SliderVal, -3);
			}
		}
		
		
		
		if(Input.GetMouseButtonUp(0))
		{
			if(mg_holder.localPosition.y>16)
			{
				Debug.Log("Pustio prst Vece od 16 ");
				mg_holder.localPosition = new Vector3(1.2f, 18, 0);
			}
			isSliderOver = false;
			isContainerOver = false;
		}
		
		
	}
	
	private string RaycastFunct (Vector3 tach)
	{
		
		
		
		RaycastHit hit;
		// Returns the name of the first 3D collider hit within 30 units, or an empty string when
		// nothing is hit.
		Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward* 4.71f);
		
		if (Physics.Raycast(ray, out hit, 30f))
			return hit.transform.name;
		else return "";
	}
	
	
}
