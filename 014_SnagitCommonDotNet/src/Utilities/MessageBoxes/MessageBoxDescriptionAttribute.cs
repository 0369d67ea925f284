/*
 * Attaches a category and resource keys to a field. GetSearchData joins the localized strings of
 * those keys into one space-separated search text.
 */
using System;
using System.Linq;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
   [AttributeUsage(AttributeTargets.Field)]
   public sealed class MessageBoxDescriptionAttribute : Attribute
   {
      private readonly string[] _resources;

      public MessageBoxCategory Category { get; }

      public MessageBoxDescriptionAttribute(MessageBoxCategory category, params string[] resources)
      {
         Category = category;
         _resources = resources;
      }

      public MessageBoxDescriptionAttribute(params string[] resources) : this(MessageBoxCategory.Uncategorized, resources)
      {
      }

      public string GetSearchData()
      {
         string searchData = "";
         // The empty check is needed because Aggregate without a seed throws on an empty sequence.
         if (_resources.Any())
         {
            // Each key is looked up in the resource manager and the results are joined with
            // spaces; e.g. keys for "Save" and "File" give "Save File".
            searchData = _resources.Select(x => Resources.ResourceManager.GetString(x)).Aggregate((x, y) => x + " " + y);
         }

         return searchData;
      }
   }
}
