/*
 * String constants naming three folder paths under /Shared.
 */
namespace CALSARIO.Library.IO

{
    public class SpecialFolders

    {

        public const string Shared_Transfers = "/Shared/Transfers";

        public const string Shared_ShellContent = "/Shared/ShellContent";

        public const string Shared_Media = "/Shared/Media";

    }

}
