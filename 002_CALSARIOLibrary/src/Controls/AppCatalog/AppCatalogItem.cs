/*
 * Plain data holder for one catalog entry: image address, name, description, app id and purchase
 * type.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System;
using System.Windows;
using System.Windows.Controls;
using CALSARIO.Library.Collections;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace CALSARIO.Library.Controls.AppCatalog
{
    /// <summary>
    /// These are auto-properties with no checks, so any of them may be null or unset.
    /// </summary>
    public class AppCatalogItem
    {
        public Uri ImageUri{get;set;} 
        public string AppName{get;set;} 
        public string AppDescription{get;set;}
        public string AppId {get;set;}
        public AppPurchaseType AppPurchaseType {get;set;}
    }

}
