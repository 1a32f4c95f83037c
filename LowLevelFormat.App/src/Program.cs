/*
 * Starts the program: the licence dialog comes first, and only once it is accepted is the launch
 * record built and written to standard output as one line of JSON. Any other result ends the
 * program with nothing printed.
 */
namespace LowLevelFormat.App;

using System.Security.Principal;
using System.Text.Json;
using WinForms = System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        WinForms.Application.EnableVisualStyles();
        WinForms.Application.SetCompatibleTextRenderingDefault(false);
        using (var eulaDialog = new EulaDialog())
        {
            if (eulaDialog.ShowDialog() != WinForms.DialogResult.OK)
            {
                return;
            }
        }

        var isElevated = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        Console.WriteLine(JsonSerializer.Serialize(DiagnosticsPayloadBuilder.BuildLaunchPayload(isElevated, "gui")));
    }
}
