public enum OS
{
	Android, iOS
}
