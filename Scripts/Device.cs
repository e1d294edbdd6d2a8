public enum Device
{
	iPad, iPhone, AndroidTablet, AndroidPhone
}
