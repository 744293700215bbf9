/*
 * A search view that validates its input, searches the given sites, can be cleared or cancelled,
 * and raises ResourceValueChanged.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    using System;

    public interface IResourceSearchView
    {
        bool IsValidData();

        void Clear();

        void Search(string[] sites);

        void Cancel();

        event EventHandler ResourceValueChanged;
    }
}
