/// <summary>
/// Request methods for web calls, GET taking value 0 and POST value 1.
/// </summary>
public enum WebMethod
{
	GET,POST
}
