public enum Platform
{
	Mobile, PC
}
