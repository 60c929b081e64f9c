namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Restaurationen: berücksichtigt GUID und ModifiedAt Zeitstempel, so dass eine
	/// geänderte Restauration als ungleich gilt.
	/// </summary>
	public class SiCRestorationComparer : SiCRestorationGUIDAndModifiedAtComparer
	{
	}
}
