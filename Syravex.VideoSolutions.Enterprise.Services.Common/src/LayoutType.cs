namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Defines the type of video channel layout
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// Numeric values are explicit so stored or transmitted layouts keep their meaning; add new
        /// layouts only at the end.
        /// </summary>
        OneByOne = 0,
        TwoByOne = 1,
        TwoByTwo = 2,
        ThreeByOne = 3,
        ThreeByTwo = 4,    // three rows by 2 columns
        ThreeByThree = 5,
        FourByOne = 6,
        FourByTwo = 7,
        FourByThree = 8,
        FourByFour = 9,
        /// <summary>The name the control center uses for <see cref="OneByOne"/>.</summary>
        Layout1x1 = OneByOne,
        /// <summary>The name the control center uses for <see cref="TwoByOne"/>.</summary>
        Layout2x1 = TwoByOne,
        /// <summary>The name the control center uses for <see cref="TwoByTwo"/>.</summary>
        Layout2x2 = TwoByTwo,
        /// <summary>The name the control center uses for <see cref="ThreeByOne"/>.</summary>
        Layout3x1 = ThreeByOne,
        /// <summary>The name the control center uses for <see cref="ThreeByTwo"/>.</summary>
        Layout3x2 = ThreeByTwo,
        /// <summary>The name the control center uses for <see cref="ThreeByThree"/>.</summary>
        Layout3x3 = ThreeByThree,
        /// <summary>The name the control center uses for <see cref="FourByOne"/>.</summary>
        Layout4x1 = FourByOne,
        /// <summary>The name the control center uses for <see cref="FourByTwo"/>.</summary>
        Layout4x2 = FourByTwo,
        /// <summary>The name the control center uses for <see cref="FourByThree"/>.</summary>
        Layout4x3 = FourByThree,
        /// <summary>The name the control center uses for <see cref="FourByFour"/>.</summary>
        Layout4x4 = FourByFour
    }
}
