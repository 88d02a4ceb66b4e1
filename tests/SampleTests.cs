/*
 * Tests of TextMeshPro sample scripts built without a scene. A DropdownSample gets its text and
 * two dropdowns set on fresh components, and two input validators are called directly with the
 * text and caret position passed by ref, so each call's changes to both can be checked.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The TextMeshPro samples, which need no scene.</summary>
public class SampleTests
{
    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        Engine.Reset();
        GameObject go = new GameObject("Sample");
        DropdownSample sample = go.AddComponent<DropdownSample>();
        TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = go.AddComponent<TMP_Dropdown>();
        TMP_Dropdown placeholder = go.AddComponent<TMP_Dropdown>();
        // The sample's references are private fields, so they are set by name.
        Engine.SetField(sample, "text", text);
        Engine.SetField(sample, "dropdownWithoutPlaceholder", plain);
        Engine.SetField(sample, "dropdownWithPlaceholder", placeholder);
        plain.value = 2;
        placeholder.value = 1;
        sample.OnButtonClick();
        // The plain dropdown's value comes first, then the placeholder dropdown's value.
        Assert.Equal("Selected values:\n2 - 1", text.text);

        // A value of -1 on the placeholder dropdown means nothing is selected, which gives the
        // error text.
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    [Fact]
    public void DigitValidatorAddsDigitsAtTheEndAndRefusesTheRest()
    {
        TMP_DigitValidator validator = new TMP_DigitValidator();
        string text = "12";
        int pos = 0;
        // The caret is at 0, yet the digit is appended at the end of the text and the caret only
        // moves to 1.
        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal(("127", 1), (text, pos));
        // A non-digit returns char 0 and leaves both the text and the caret unchanged.
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal(("127", 1), (text, pos));
    }

    [Fact]
    public void PhoneNumberValidatorFormatsTenDigitsAndRefusesLetters()
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        foreach (char digit in "5551234567")
        {
            Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
        }
        // After ten digits the text is formatted with brackets, a space and a dash, and the caret
        // ends at 14, the full length.
        Assert.Equal(("(555) 123-4567", 14), (text, pos));
        // A letter returns char 0, and the formatted number stays as it was.
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'x'));
        Assert.Equal("(555) 123-4567", text);
    }
}
