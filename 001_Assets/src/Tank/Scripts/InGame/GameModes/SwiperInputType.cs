/// <summary>
/// The steering control chosen in the settings (kept as a number in PlayerPrefs; 1 by default).
/// </summary>
public enum SwiperInputType
{
}
