using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    // Summary:
    //     Provides SpecialProperties Service when user clicked on the properties button on the ribbon
    //The SpecialProperties is any property but the one that you can find int he properties collection
    public interface IPropertyService
    {
        // Summary:
        //     Adding new item to special properties
        //
        // Parameters:
        //   headerName: needs to be unique and not exists in another section in the SpecialProperties example "ENGLISH,German..."
        //
        //   keyName:the name that will be id to save the settings
        //
        //   key:needs to be unique and not exists in another section in the SpecialProperties example "de-de, en-US..."
        //
        //   values:if not null - user will choose from collection if null its read only
        //
        //   selectedValue:will be selected in case of collection is not null
        //
        //   description: properties description - will display in description grid
        //
        //   event name:will be used to notify that the property event changed
        void AddItem(string headerName, string keyName, string key, List<string> values, string selectedValue, string description, string eventName);

        /// <summary>
        /// Adds a section header. The key must not already exist; check it with IsHeaderExist
        /// first.
        /// </summary>
        void AddHeaderItem(string key, string description, string eventName);

        /// <summary>
        /// Enables or disables an item by name without removing it.
        /// </summary>
        void ChangeItemState(string itemName, bool enabled);
        bool GetItemState(string itemName);

        /// <summary>
        /// Changes a stored value; listeners are told through the event name that was registered
        /// for the item.
        /// </summary>
        void ChangeValue(string key, string value);

        /// <summary>
        /// Gets or sets a property value by key; use Contains to test for a key first.
        /// </summary>
        string this[string key] { get; set; }

        bool IsHeaderExist(string key);

        bool Contains(string key);
    }
}
