public enum Quality
{
	Lowest, Low, Medium, High, Highest
}
