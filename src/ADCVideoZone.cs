using UnityEngine;

// Class for unifiyng Adcolony zoneId and zone type
public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;

	/// <summary>
	/// Stores the zone id and type as given, without checks.
	/// </summary>
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
