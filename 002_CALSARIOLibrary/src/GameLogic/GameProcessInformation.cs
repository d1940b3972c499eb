using System.Windows.Controls;

namespace CALSARIO.Library.GameLogic
{
   public class GameProcessInformation
   {
      /// <summary>
      /// Die Spielfläche, auf der die Linien liegen, denen die Spielelemente folgen.
      /// </summary>
      public Canvas GameCanvas { get; set; }
   }
}
