/*
 * Checks the property bag's reads, writes, change tracking, cloning, merging and dumping. Each
 * test builds small bags, some holding nested bags, and reads the results back through the
 * indexer, the dirty list or the text Dump writes.
 */
using System;
using System.Text;
using Syravex.VideoSolutions.Collections;
using Xunit;

namespace Syravex.Tests.General
{
    public class PropertyBagTests
    {
        [Fact]
        public void Values_ReadBackTyped_MissingNameIsNull_AndChangesAreTracked()
        {
            PropertyBag bag = new PropertyBag();
            bag.Add("Port", 554);
            bag["Name"] = "cam";
            // Clears the dirty list after the first two writes, so only later changes are tracked.
            bag.ResetDirtyProperties();
            bag["Port"] = 8554;
            // Removing an absent name does not throw and marks nothing dirty.
            bag.Remove("Missing");

            Assert.Equal(8554, (int)bag["Port"]);
            Assert.Null(bag["Missing"]);
            Assert.Null(bag.GetPropertyEntry("Missing"));
            // Only Port changed after the reset, so DirtyProperties holds just Port.
            Assert.Equal(new object[] { "Port" }, new System.Collections.ArrayList(bag.DirtyProperties).ToArray());
            // Add refuses a name already present, while the indexer overwrites it, as the Port
            // write shows.
            Assert.Throws<ArgumentException>(() => bag.Add("Name", "again"));

            // GetPropertyEntry returns the stored entry itself, so writing its Value changes the
            // bag.
            bag.GetPropertyEntry("Name").Value = "renamed";
            Assert.Equal("renamed", bag["Name"]);
        }

        [Fact]
        public void Clone_IsDeep_AndFullMergeMergesNestedBags()
        {
            PropertyBag nested = new PropertyBag();
            nested["A"] = 1;
            PropertyBag bag = new PropertyBag();
            bag["Nested"] = nested;

            // The clone copies nested bags too: changing A in the copy leaves the original at 1.
            PropertyBag copy = (PropertyBag)bag.Clone();
            ((PropertyBag)copy["Nested"])["A"] = 2;
            Assert.Equal(1, nested["A"]);

            PropertyBag extra = new PropertyBag();
            PropertyBag extraNested = new PropertyBag();
            extraNested["B"] = "b";
            extra["Nested"] = extraNested;
            extra["Top"] = true;

            // FullMerge writes into the first bag and returns it. Nested bags under the same name
            // are merged, so Nested keeps A and gains B, and Top is added.
            PropertyBag merged = PropertyBag.FullMerge(bag, extra);
            Assert.Same(bag, merged);
            Assert.Equal(1, nested["A"]);
            Assert.Equal("b", nested["B"]);
            Assert.Equal(true, merged["Top"]);
        }

        [Fact]
        public void Dump_ListsNamesSorted_WithNestedBagsIndented()
        {
            PropertyBag nested = new PropertyBag();
            nested["Inner"] = 5;
            PropertyBag bag = new PropertyBag();
            bag["Zed"] = null;
            bag["Alpha"] = nested;

            StringBuilder output = new StringBuilder();
            // Names are sorted, so Alpha comes before Zed whatever the insert order. A nested bag
            // gets a header ending in a colon, its lines are indented two spaces after the prefix,
            // and null prints as null.
            bag.Dump(output, "-");

            string nl = Environment.NewLine;
            Assert.Equal("-Alpha:" + nl + "-  Inner = 5" + nl + "-Zed = null" + nl, output.ToString());
        }

        [Fact]
        public void SetDiagnosticValue_StoresTheValue_AndDumpShowsItsDescription()
        {
            PropertyBag bag = new PropertyBag();
            // The description travels with the value through Clone, and Dump shows it in
            // parentheses after two spaces.
            bag.SetDiagnosticValue("Total calls", 3, "Number of calls");

            StringBuilder output = new StringBuilder();
            ((PropertyBag)bag.Clone()).Dump(output, "");

            Assert.Equal(3, bag["Total calls"]);
            Assert.Equal("Total calls = 3  (Number of calls)" + Environment.NewLine, output.ToString());
        }
    }
}
