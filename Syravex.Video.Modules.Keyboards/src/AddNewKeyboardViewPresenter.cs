/*
 * Drives the keyboard picker view: fills the supported list with two fixed names, shows the
 * picture for the selected name, and moves one name at a time between the supported list and an
 * active list that holds at most one keyboard. All of this state lives in the view's controls.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Keyboards
{
   public class AddNewKeyboardViewPresenter : Presenter<IAddNewKeyboardView>
    {

        public override void OnViewReady()
        {
            base.OnViewReady();

            // The fill comes first so DisplayKeyboard sees a non-empty list.
            FillListOfKeyboards();
            DisplayKeyboard();
        }

        public void DisplayKeyboard()
        {
            // Images are picked by keyboard name: "Axis 295" and "Dranetia 300" show ImageList.Images[0] and
            // [1]. This matches the order FillListOfKeyboards adds names and the designer's image
            // keys. Any other item, including no selection, leaves the current picture.
            if (View.ListSupportedKeyboards.Items != null && View.ListSupportedKeyboards.Items.Count != 0)
            {
                if ("Axis 295".Equals(View.ListSupportedKeyboards.SelectedItem))
                {
                    View.PictureKeyboard.Image = View.ImageList.Images[0];
                }
                else if ("Dranetia 300".Equals(View.ListSupportedKeyboards.SelectedItem))
                {
                    View.PictureKeyboard.Image = View.ImageList.Images[1];
                }
            }
        }
        private void FillListOfKeyboards()
        {
            object[] keyboards = new object[] {"Axis 295",
                                                             "Dranetia 300"};
            View.ListSupportedKeyboards.Items.AddRange(keyboards);
        }

        public void OnCloseView()
        {
            base.CloseView();
        }

        public void CloseAddNewKeyboardView()
        {
            base.CloseView();
        }

        public void HelpRequested()
        {
        }

        public void AddToActiveList()
        {
            // Moves the selection only while the active list is empty. For example, with Dranetia
            // 300 selected at index 1, active becomes [Dranetia 300] and supported becomes [Axis
            // 295].
            if (View.ListSupportedKeyboards.SelectedIndex != -1 && View.ListActiveKeyboard.Items.Count == 0)
            {
                // The item is read before RemoveAt, because removing it first would change the
                // selection.
                View.ListActiveKeyboard.Items.Add(View.ListSupportedKeyboards.SelectedItem);
                View.ListSupportedKeyboards.Items.RemoveAt(View.ListSupportedKeyboards.SelectedIndex);
            }
        }

        public void AddToSupportedList()
        {
            if (View.ListActiveKeyboard.SelectedIndex != -1 && View.ListActiveKeyboard.Items.Count == 1)
            {
                // The name goes to the end of the supported list, so the list's first order is not
                // kept.
                View.ListSupportedKeyboards.Items.Add(View.ListActiveKeyboard.SelectedItem);
                View.ListActiveKeyboard.Items.RemoveAt(View.ListActiveKeyboard.SelectedIndex);
            }
        }
    }
}
