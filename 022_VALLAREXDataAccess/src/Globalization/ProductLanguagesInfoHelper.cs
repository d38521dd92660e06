/*
 * Converts between a single string and per-language forms. The string holds one localized value
 * per available language, joined with "##" in the order of LanguagesInfoListAvailable. The
 * per-language forms are the current language's value, the first (default) value, a dictionary
 * keyed by language, and an empty template. Every public method first requires a non-null
 * ProductLanguagesInfo with at least one available language, and throws ApplicationException
 * otherwise. Slot i belongs to the i-th available language, and the context language's Position
 * indexes the same slots. Conversion to a dictionary and back is a round trip when there is one
 * slot per language and no value contains "##".
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALLAREX.Utils;

namespace VALLAREX.DataAccess.Globalization
{
  public static class ProductLanguagesInfoHelper
  {
    /// <summary>
    /// Only forwards, with no multi-culture check, so it behaves exactly like
    /// GetCurrentLanguageValueFromLocalizedConcatString.
    /// </summary>
    [Obsolete("use GetCurrentLanguageValueFromLocalizedConcatString")]
    public static string LocalizedValueFromList(ProductLanguagesInfo productLanguagesInfo, string localizedConcatString)
    {
      return GetCurrentLanguageValueFromLocalizedConcatString(productLanguagesInfo, localizedConcatString, false);
    }

    [Obsolete("use GetCurrentLanguageValueFromLocalizedConcatString")]
    public static string LocalizedValueFromList(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString, bool throwExceptionIfNotMultiCulture)
    {
      return GetCurrentLanguageValueFromLocalizedConcatString(productLanguagesInfo, localizedValuesConcatString, throwExceptionIfNotMultiCulture);
    }

    public static string GetCurrentLanguageValueFromLocalizedConcatString(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString)
    {
      return GetCurrentLanguageValueFromLocalizedConcatString(productLanguagesInfo, localizedValuesConcatString, false);
    }

    /// <summary>
    /// Picks the slot whose index equals the context language's Position. If Position is past the
    /// last slot, the earlier fallback stands: the single value, or an empty string. Example:
    /// "Casa##House" with Position 1 gives "House", "Casa" with Position 1 gives "Casa", and
    /// "Casa##House" with Position 2 gives an empty string.
    /// </summary>
    public static string GetCurrentLanguageValueFromLocalizedConcatString(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString, bool throwExceptionIfNotMultiCulture)
    {
      if (productLanguagesInfo == null)
        throw new ApplicationException("Product Languages Info is null");
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count == 0)
        throw new ApplicationException("Available languages count = 0");

      // Null is treated as empty. Splitting an empty string yields one empty slot, so the
      // single-slot branch runs, and it throws when throwExceptionIfNotMultiCulture is set.
      if (string.IsNullOrEmpty(localizedValuesConcatString))
        localizedValuesConcatString = string.Empty;

      // StringSplitOptions.None keeps empty slots so positions stay aligned with languages;
      // "##House" is two slots with the first one empty.
      string[] values = localizedValuesConcatString.Split(new string[] { "##" }, StringSplitOptions.None);
      string result = string.Empty;

      if (values.Length == 1)
      {
        if (throwExceptionIfNotMultiCulture)
          throw new ApplicationException(string.Format("Localized values concat string ('{0}') isn't multi-culture. It doesn't contain culture sepator '##'", localizedValuesConcatString));
        result = values[0];
      }

      LanguageInfo currentLanguage = productLanguagesInfo.SmartContextBasedLanguageInfo();
      if (values.Length > currentLanguage.Position)
        result = values[currentLanguage.Position];

      return result;
    }

    /// <summary>
    /// Returns the first slot, which is the first language's value. It returns empty when the
    /// string is null, empty or starts with "##". The language list is only validated, and no
    /// multi-culture check is made.
    /// </summary>
    public static string DefaultValueFromConcatString(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString)
    {
      if (productLanguagesInfo == null)
        throw new ApplicationException("Product Languages Info is null");
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count == 0)
        throw new ApplicationException("Available languages count = 0");

      if (string.IsNullOrEmpty(localizedValuesConcatString))
        localizedValuesConcatString = string.Empty;

      string[] values = localizedValuesConcatString.Split(new string[] { "##" }, StringSplitOptions.None);
      string result = string.Empty;
      if (values.Length > 0 && !string.IsNullOrEmpty(values[0]))
        result = values[0];

      return result;
    }

    public static Dictionary<string, string> FromValueListToDictionary(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString)
    {
      return FromValueListToDictionary(productLanguagesInfo, localizedValuesConcatString, false);
    }

    /// <summary>
    /// Builds one entry per available language, keyed by language.Language, in list order. Missing
    /// trailing slots become empty strings and extra slots are ignored, unless
    /// throwExceptionIfNotMultiCulture turns any count mismatch into an error. Two languages with
    /// the same Language make Dictionary.Add throw. Example: languages it, en, de with
    /// "Casa##House" give it=Casa, en=House, de=empty.
    /// </summary>
    public static Dictionary<string, string> FromValueListToDictionary(ProductLanguagesInfo productLanguagesInfo, string localizedValuesConcatString, bool throwExceptionIfNotMultiCulture)
    {
      if (productLanguagesInfo == null)
        throw new ApplicationException("Product Languages Info is null");
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count == 0)
        throw new ApplicationException("Available languages count = 0");

      if (string.IsNullOrEmpty(localizedValuesConcatString))
        localizedValuesConcatString = string.Empty;

      string[] values = localizedValuesConcatString.Split(new string[] { "##" }, StringSplitOptions.None);

      if (values.Length != productLanguagesInfo.LanguagesInfoListAvailable.Count && throwExceptionIfNotMultiCulture)
        throw new ApplicationException(string.Format(
          "Localized values concat string ('{0}') isn't correct . Separators in string =" + values.Length +
          " number of registred languages=" + productLanguagesInfo.LanguagesInfoListAvailable.Count,
          localizedValuesConcatString));

      Dictionary<string, string> result = new Dictionary<string, string>();

      SmartContext context = SmartContext.GetSmartContext();
      // In a mono-language context, a single unseparated value belongs to the current language
      // rather than the first one. Every other language gets an empty string. Example: current en,
      // languages it, en, value "House" gives it=empty, en=House.
      if (context != null && context.MonoLanguageEnvironment && values.Length == 1)
      {
        LanguageInfo currentLanguage = productLanguagesInfo.SmartContextBasedLanguageInfo();
        foreach (LanguageInfo language in productLanguagesInfo.LanguagesInfoListAvailable)
        {
          string value;
          if (language.Language == currentLanguage.Language)
            value = values[0];
          else
            value = string.Empty;
          result.Add(language.Language, value);
        }
        return result;
      }

      // index walks the slots in step with the language list, so slot order must match
      // LanguagesInfoListAvailable order.
      int index = 0;
      foreach (LanguageInfo language in productLanguagesInfo.LanguagesInfoListAvailable)
      {
        string value;
        if (values.Length > index)
          value = values[index];
        else
          value = string.Empty;
        result.Add(language.Language, value);
        index++;
      }
      return result;
    }

    public static string ConvertLocalizedValuesFromDictionaryToConcatString(ProductLanguagesInfo productLanguagesInfo, Dictionary<string, string> localizedValues)
    {
      return ConvertLocalizedValuesFromDictionaryToConcatString(productLanguagesInfo, localizedValues, false);
    }

    /// <summary>
    /// Inverse of FromValueListToDictionary: emits one slot per available language in list order,
    /// taking that language's dictionary value or empty when absent. Keys for unlisted languages
    /// are ignored. A null or empty dictionary gives string.Empty rather than a separator template,
    /// or throws when requested. Example: languages it, en, de with {en: House} give "##House##".
    /// </summary>
    public static string ConvertLocalizedValuesFromDictionaryToConcatString(ProductLanguagesInfo productLanguagesInfo, Dictionary<string, string> localizedValues, bool throwExceptionIfDictionaryIsNull)
    {
      if (productLanguagesInfo == null)
        throw new ApplicationException("Product Languages Info is null");
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count == 0)
        throw new ApplicationException("Available languages count = 0");

      if (localizedValues == null || localizedValues.Count <= 0)
      {
        if (throwExceptionIfDictionaryIsNull)
          throw new ApplicationException("Localized values dictionary is null or empty");
        return string.Empty;
      }

      StringBuilder builder = new StringBuilder();
      // The separator starts empty and becomes "##" after the first language, so separators appear
      // only between slots.
      string separator = "";
      foreach (LanguageInfo language in productLanguagesInfo.LanguagesInfoListAvailable)
      {
        string value;
        if (!localizedValues.TryGetValue(language.Language, out value))
          value = string.Empty;
        builder.Append(separator + value);
        separator = "##";
      }
      return builder.ToString();
    }

    /// <summary>
    /// Returns count-1 separators, meaning an empty value for every language: one language gives
    /// "", three give "####".
    /// </summary>
    public static string GetLocalizedConcatEmptyString(ProductLanguagesInfo productLanguagesInfo)
    {
      if (productLanguagesInfo == null)
        throw new ApplicationException("Product Languages Info is null");
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count == 0)
        throw new ApplicationException("Available languages count = 0");

      string result = string.Empty;
      if (productLanguagesInfo.LanguagesInfoListAvailable.Count > 1)
      {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i <= productLanguagesInfo.LanguagesInfoListAvailable.Count - 2; i++)
          builder.Append("##");
        result = builder.ToString();
      }
      return result;
    }
  }
}
