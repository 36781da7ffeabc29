namespace BrileRia.Views.Dialogs
{
    public static class DialogService
    {
        public static void Close(IDialog dialog)
        {
            // Use with caution. Permatodisplays should not be a reason for the plugin to close dialogs.
            dialog?.Close(false);
        }
    }
}
