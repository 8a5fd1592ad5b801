namespace MikroExcelAktarim;

static class ApplicationConfiguration
{
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        // Scales to the system DPI; windows are not rescaled per monitor.
#if NET
        System.Windows.Forms.Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
    }
}
