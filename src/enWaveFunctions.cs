/// <summary>
/// Names waveform kinds from sinus to noise, numbered 0 to 5.
/// </summary>
public enum enWaveFunctions
{
	sinus = 0,
	triangle = 1,
	square = 2,
	sawtooth = 3,
	inverted_saw = 4,
	noise = 5,
}
