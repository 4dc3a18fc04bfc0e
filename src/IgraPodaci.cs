/*
 * Holds a game's name, image and address strings. The constructor sets all three, and getAdresa
 * returns the address.
 */
using UnityEngine;

//---------------------------------------------
// za multiple igra sdram
//---------------------------------------------
public class IgraPodaci : MonoBehaviour 
{
	public string Adresa;
	public string Naziv;
	public string Slika;
	
	public IgraPodaci (string naziv, string slika, string adresa)
	{
		Adresa = adresa;
		Naziv = naziv;
		Slika = slika;
	}
	
	public string getAdresa()
	{
		return Adresa;
	}
	
}
