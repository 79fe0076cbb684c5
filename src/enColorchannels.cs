/// <summary>
/// Names the colour channels all, red, blue and green, with fixed values 0 to 3.
/// </summary>
public enum enColorchannels
{
	all = 0,
	red = 1,
	blue = 2,
	green = 3,
}
