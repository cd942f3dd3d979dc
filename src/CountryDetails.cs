using System.Linq;
using System.Collections.Generic;
using App.SharedState;

namespace RenneLor
{
    /// <summary>
    /// Maps a country name, written in Spanish, to a culture name; the keys are the names
    /// getCountryList offers.
    /// </summary>
    internal sealed class CountryDetails
    {
        Dictionary<string, string> CountryCulture;

        public CountryDetails()
        {
            // Add throws on a repeated key, so each name may appear only once. Two spellings of
            // Kazakhstan are separate keys that map to the same culture.
            CountryCulture = new Dictionary<string, string>();

            CountryCulture.Add("Australia", "en-AU");
            CountryCulture.Add("Bélgica", "nl-BE");
            CountryCulture.Add("Brasil", "pt-BR");
            CountryCulture.Add("Canadá", "en-CA");
            CountryCulture.Add("México", "es-MX");
            CountryCulture.Add("Estados Unidos", "en-US");

            CountryCulture.Add("Argentina", "es-AR");
            CountryCulture.Add("Armenia", "hy-AM");
            CountryCulture.Add("Azerbaiyán", "az-AZ");
            CountryCulture.Add("Bielorrusia", "be-BY");
            CountryCulture.Add("Bulgaria", "bg-BG");
            CountryCulture.Add("Serbia", "sr-RS");
            CountryCulture.Add("República Checa", "cs-CZ");
            CountryCulture.Add("Dinamarca", "da-DK");
            CountryCulture.Add("Alemania", "de-DE");
            CountryCulture.Add("Austria", "de-AT");
            CountryCulture.Add("Suiza", "de-CH");
            CountryCulture.Add("Grecia", "el-GR");
            CountryCulture.Add("España", "es-ES");
            CountryCulture.Add("Reino Unido", "en-GB");
            CountryCulture.Add("Eslovenia", "sl-SI");
            CountryCulture.Add("Francia", "fr-FR");
            CountryCulture.Add("Israel", "iw-IL");
            CountryCulture.Add("Georgia", "ka-GE");
            CountryCulture.Add("Finlandia", "fi-FI");
            CountryCulture.Add("India", "hi-IN");
            CountryCulture.Add("Hungría", "hu-HU");
            CountryCulture.Add("Indonesia", "in-ID");
            CountryCulture.Add("Italia", "it-IT");
            CountryCulture.Add("Japón", "ja-JP");
            CountryCulture.Add("China", "zh-CN");
            CountryCulture.Add("Kazajstán", "kk-KZ");
            CountryCulture.Add("Kirguistán", "ky-KG");
            CountryCulture.Add("Kazajistán", "kk-KZ");
            CountryCulture.Add("Corea del Sur", "ko-KR");
            CountryCulture.Add("Lituania", "lt-LT");
            CountryCulture.Add("Latvia", "lv-LV");
            CountryCulture.Add("Maldivas", "dv-MV");
            CountryCulture.Add("Rumanía", "ro-RO");
            CountryCulture.Add("Mongolia", "mn-MN");
            CountryCulture.Add("Macedonia", "mk-MK");
            CountryCulture.Add("Malasia", "ms-MY");
            CountryCulture.Add("Malta", "mt-MT");
            CountryCulture.Add("Noruega", "nb-NO");
            CountryCulture.Add("Países Bajos", "nl-NL");
            CountryCulture.Add("Polonia", "pl-PL");
            CountryCulture.Add("Portugal", "pt-PT");
            CountryCulture.Add("Rusia", "ru-RU");
            CountryCulture.Add("Tayikistán", "tg-TJ");
            CountryCulture.Add("Tanzania", "sw-TZ");
            CountryCulture.Add("Turquía", "tr-TR");
            CountryCulture.Add("Eslovaquia", "sk-SK");
            CountryCulture.Add("Albania", "sq-AL");
            CountryCulture.Add("Suecia", "sv-SE");
            CountryCulture.Add("Tailandia", "th-TH");
            // Not every value has a region part; this one is a language alone.
            CountryCulture.Add("Turkmenistán", "tk");
            CountryCulture.Add("Ukrania", "uk-UA");
            CountryCulture.Add("Uzbekistán", "uz-UZ");
            CountryCulture.Add("Vietnam", "vi-VN");
            CountryCulture.Add("República del Congo", "sw-CD");
            CountryCulture.Add("Filipinas", "fil-PH");
            CountryCulture.Add("Namibia", "kj-NA");
            CountryCulture.Add("Kenia", "sw-KE");

        }

        /// <summary>
        /// Keys in the dictionary's enumeration order, which is not guaranteed to match the order
        /// they were added in.
        /// </summary>
        public string[] getCountryList()
        {
            return CountryCulture.Keys.ToArray();
        }

        public string getCountryCulture(string CountryName)
        {
            // An unknown name throws KeyNotFoundException and a null name throws
            // ArgumentNullException; both are caught and return TextHolder.Text.
            try { return CountryCulture[CountryName]; } catch { return TextHolder.Text; }
        }
    }
}
