using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace TogliFirma.My
{
	/// <summary>
	/// The My namespace that the VB compiler generates for a console project: only the members
	/// Module1 uses.
	/// </summary>
	internal static class MyProject
	{
		internal static ConsoleApplicationBase Application { get; } = new ConsoleApplicationBase();

		internal static Computer Computer { get; } = new Computer();
	}
}
