public enum Store
{
	GooglePlay, Amazon, iOS
}
