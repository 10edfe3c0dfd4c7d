namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// What a ring menu item hands to the handler of its action: its option and how it was chosen.
	/// </summary>
	public class MenuEventArgs
	{
		public string Name { get; private set; }
		public string Data { get; private set; }
		public MenuExecutation ExecutaionType { get; private set; }

		public MenuEventArgs(string name, string data, MenuExecutation executaionType)
		{
			Name = name;
			Data = data;
			ExecutaionType = executaionType;
		}
	}
}
