/*
 * Holds game-wide state: a lazily created single instance that carries the current Game, plus
 * static members for init mode, the animation switches and one shared Random. Instance data is
 * reached through Instance, and everything else is reached through the static members.
 */
using System;
using Microsoft.Xna.Framework;
using System.Windows;
using Master_Line;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;


using System.Windows.Resources;
using Microsoft.Phone.Shell;
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Phone.Controls;
using CALSARIO.Library;
using Mogade;
using Mogade.WindowsPhone;

namespace Master_Line.Logic
{
    public class GState
    {
        #region Singleton
        private static GState instance = null;

        public static GState Instance
        {
            get
            {
                // The private constructor means this getter is the only place an instance is made.
                // The instance is created on first access and reused after that.
                if (instance == null)
                {
                    instance = new GState();
                }
                return instance;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Runs once, before any GState member is first used, so every caller draws from the same
        /// Random.
        /// </summary>
        static GState()
        {
            Random = new Random();
        }

        private GState()
        {
        }
        #endregion

        #region Properties
        public Game Game
        {
            get;
            set;
        }

        public static bool IsInInitMode
        {
            get;
            set;
        }

        public static Random Random
        {
            get;
            private set;
        }

        public static bool ApearAnimation
        {
            get;
            set;
        }

        public static bool DisapearAnimation
        {
            get;
            set;
        }

        public static bool WayAnimation
        {
            get;
            set;
        }
         
        public static bool FieldTypeChangeAnimation
        {
            get;
            set;
        }
        #endregion
    }

}
