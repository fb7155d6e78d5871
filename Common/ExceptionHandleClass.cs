namespace Common
{
    public static class ExceptionHandleClass
    {
        /// <summary>Shows an exception caught in a screen, with where it was caught.</summary>
        public static void MessageBoxExceptionHandle(string assemblyName, string className, string methodName, string message)
        {
            commonStatic.MessageBoxError(message + "\n(" + assemblyName + ": " + className + "." + methodName + ")");
        }
    }
}
