using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace UpdateCalrebex_2023.My
{
    // The parts of Visual Basic's My namespace that the form uses, over Visual Basic's own runtime.
    internal static class MyProject
    {
        internal static readonly Computer Computer = new Computer();

        internal static readonly WindowsFormsApplicationBase Application = new WindowsFormsApplicationBase();
    }
}
