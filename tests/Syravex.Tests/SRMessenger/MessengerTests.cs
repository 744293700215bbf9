/*
 * Loads the SRMessenger assembly by name and runs Messenger.Main with given arguments through
 * MessageBoxWatcher, which reports the caption and text of the message box it shows.
 */
using Syravex.Tests.Common;
using Xunit;

namespace Syravex.Tests.SRMessenger
{
    public class MessengerTests
    {
        /// <summary>
        /// Type.GetType-style lookup through Assembly.Load; GetType returns null if the type name
        /// is not found.
        /// </summary>
        static readonly System.Type Messenger = System.Reflection.Assembly.Load("SRMessenger").GetType("SRMessenger.Messenger");

        [Fact]
        public void SenderAndWordsShowInTheBox()
        {
            // The string array is cast to object so it is passed as Main's single args parameter
            // and not spread as several arguments.
            var box = MessageBoxWatcher.Run(Messenger, "Main", (object)new[] { "sender", "word1", "word2" });
            Assert.Equal("Server Readiness Message", box.Caption);
            // The first argument fills the "Message From:" line, and each later word is followed
            // by a space, hence the trailing space.
            Assert.Equal("Message From: sender\nword1 word2 ", box.Text);
        }

        [Fact]
        public void NoArgumentsShowTheEmptyBox()
        {
            var box = MessageBoxWatcher.Run(Messenger, "Main", (object)new string[0]);
            Assert.Equal("Server Readiness Message", box.Caption);
            // With no arguments the box keeps its caption but has empty text.
            Assert.Equal(string.Empty, box.Text);
        }
    }
}
