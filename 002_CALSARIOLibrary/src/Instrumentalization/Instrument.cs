using System;

namespace CALSARIO.Library.Instrumentalization
{
    public static class Instrument
    {
        public static void ToDo()
        { }

        public static void ToDo(Object sender)
        { }

        public static void ToDo(Object sender, String method)
        { }
    }
}
