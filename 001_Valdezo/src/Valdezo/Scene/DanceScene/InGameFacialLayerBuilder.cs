/*
 * Maps facial expression names, enum values and animator state names to one another, and turns CSV
 * text into facial layers of timed expression elements. The constructor fills three dictionaries
 * from the two name arrays and the enum's value order. Parsing reads one element per CSV row,
 * converts its frame counts to seconds and resolves its expression name through those
 * dictionaries. Lookups with an unknown key return an empty string, and an unknown expression name
 * resolves to FacialMotionEnum.None.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.DanceScene.StageObject;

namespace Valdezo.Scene.DanceScene
{
    public class InGameFacialLayerBuilder
    {
        private Dictionary<FacialMotionEnum, string> facialStateNameDic_ = new Dictionary<FacialMotionEnum, string>();
        private Dictionary<string, FacialMotionEnum> facialNameDic_ = new Dictionary<string, FacialMotionEnum>();

        private Dictionary<string, string> facialNameFacialStateNameDic_ = new Dictionary<string, string>();

        /// <summary>
        /// Expression names in enum order, offset by one: entry k belongs to the enum value at
        /// position k + 1 of Enum.GetValues.
        /// </summary>
        private string[] facialMotionNameArray_ = 
                                { "NULL" , "tsuujo" , "shinken" , "akaruiwarai" , "hohoemi" , "bakusyo"
                                        , "komariwarai" , "hikitsuriwarai" , "nakiwarai" , "futekinawarai" , "fukigen"
				                        , "ikari" , "punpunokori" , "kanashii" , "naki" , "goukyuu"
				                        , "iyasou" , "gakkari", "suneru" , "tsumaranai" , "akire"
				                        , "fuan" , "kuyashii" , "itai" , "aserikomatta" , "kiduku"
				                        , "odoroki" , "tyouodoroki", "ando" , "kyoumi" , "tere"
                                        , "kyoton" , "kanngaetyuu" , "takurami" , "migimeuinku" , "hidarimeuinku"
				                        , "kobetsu01" , "kobetsu02" , "kobetsu03" , "kobetsu04" , "mabataki"
				                        , "a" , "i" , "u" , "e" , "o"
                                        , "hannme75" , "hannme50" };

        /// <summary>
        /// State name suffixes, parallel to the array above; each suffix is joined to its two-digit
        /// index to form an animator state name.
        /// </summary>
        private string[] facialStateNameArray_ = 
                                { "NULL" , "tsuujo" , "shinken" , "akaruiwarai" , "hohoemi" , "bakusyo"
				                        , "komariwarai" , "hikitsuriwarai" , "nakiwarai" , "futekinawarai" , "fukigen"
				                        , "ikari" , "punpunokori" , "kanashii" , "naki" , "goukyuu"
				                        , "iyasou" , "gakkari", "suneru" , "tsumaranai" , "akire"
				                        , "fuan" , "kuyashii" , "itai" , "aserikomatta" , "kiduku"
				                        , "odoroki" , "tyouodoroki", "ando" , "kyoumi" , "tere"
                                        , "kyoton" , "kanngaetyuu" , "takurami" , "migimeuinku" , "hidarimeuinku"
				                        , "kobetsu01" , "kobetsu02" , "kobetsu03" , "kobetsu04" , "mabataki"
				                        , "a" , "i" , "u" , "e" , "o"
                                        , "hannme75" , "hannme50" };

        public InGameFacialLayerBuilder()
        {
            initializeSet();
        }

        private void initializeSet()
        {
            facialNameDic_.Clear();
            facialStateNameDic_.Clear();
            // Enum.GetValues returns the values sorted by value and the loop skips the first one,
            // so each array needs at least one entry for every remaining value.
            Array faceEnums = Enum.GetValues(typeof(FacialMotionEnum));
            int i = 0;
            foreach (FacialMotionEnum enumValue in faceEnums)
            {
                if (i == 0) {
                    i += 1;
                    continue;
                }
                facialNameDic_.Add(facialMotionNameArray_[i - 1], enumValue);
                // Example: the enum value at position 2 gets the state name "01_tsuujo", is found
                // by the name "tsuujo", and "01_tsuujo" maps back to "tsuujo".
                facialStateNameDic_.Add(enumValue, (i - 1).ToString("00") + "_" + facialStateNameArray_[i - 1]);
                facialNameFacialStateNameDic_.Add((i - 1).ToString("00") + "_" + facialStateNameArray_[i - 1], facialMotionNameArray_[i-1]);
                i += 1;
            }
        }

        /// <summary>
        /// Takes a state name such as "01_tsuujo" and returns its plain expression name, or an
        /// empty string for an unknown state.
        /// </summary>
        public string GetFacialMotionName(string value)
        {
            if(!facialNameFacialStateNameDic_.ContainsKey(value))
            {
                return string.Empty;
            }
            return facialNameFacialStateNameDic_[value];
        }

        public string GetFacialStateName(FacialMotionEnum value)
        {
            if(!facialStateNameDic_.ContainsKey(value))
            {
                return string.Empty;
            }
            return facialStateNameDic_[value];
        }

        public InGameFacialLayer CreateInGameFacialLayer(string csvValue, int layerIndex)
        {
            List<InGameFacialElement> inGameFacialElements = createInGameFacialElementList(csvValue);
            InGameFacialLayer layer = new InGameFacialLayer();
            // A null CSV string yields a layer whose element list is null rather than empty.
            layer.elemetList_ = inGameFacialElements;
            layer.layerIndex_ = layerIndex;
           
            return layer;
        }

        private List<InGameFacialElement> createInGameFacialElementList(string csvValue)
        {

            if (csvValue == null)
            {
                return null;
            }

            // Each CSV row becomes one element, in row order; a row that fails to parse still adds
            // a default element, so the list length matches the row count.
            List<string[]> csvElementListFromTargetString = CsvUtility.CsvToList(csvValue);
            List<InGameFacialElement> inGameFacialElementList = new List<InGameFacialElement>();

            for (int i = 0, count = csvElementListFromTargetString.Count; i < count; i++)
            {
                inGameFacialElementList.Add(createInGameFacialElementFromStrings(csvElementListFromTargetString[i]));
            }

            return inGameFacialElementList;
        }

        public InGameFacialElement createInGameFacialElementFromStrings(string[] csvValues)
        {
            // A row needs at least four columns: expression name, start frame, end frame and out
            // duration.
            if (csvValues == null || csvValues.Length < 4)
            {
                return default(InGameFacialElement);
            }

            try
            {
                FacialMotionEnum getFacialEnum = getFacialMotionEnum(csvValues[0]);
                // Frame counts are divided by 30 to give seconds: "45" becomes 1.5, and an empty
                // column becomes 0.
                float startTime = (!String.IsNullOrEmpty(csvValues[1])) ? float.Parse(csvValues[1]) / 30f : 0f;
                float endTime = (!String.IsNullOrEmpty(csvValues[2])) ? float.Parse(csvValues[2]) / 30f : 0f;
                float outDuration = (!String.IsNullOrEmpty(csvValues[3])) ? float.Parse(csvValues[3]) / 30f : 0f;
                // Elements built from CSV get a clipLengthIndex of 0.
                return createInGameFacialElement(getFacialEnum, startTime, endTime, outDuration, 0);

            }
            catch (Exception e)
            {
                // A non-numeric column makes float.Parse throw; the exception is logged and a
                // default element is returned, so the rest of the layer still loads.
                UnityEngine.Debug.LogException(e);
            }

            return default(InGameFacialElement);
        }

        private InGameFacialElement createInGameFacialElement(FacialMotionEnum facialEnum, float startTime, float endTime, float outDuration, int clipLengthIndex)
        {
            InGameFacialElement element = new InGameFacialElement();
            element.facialEnum_ = facialEnum;
            element.startTime_ = startTime;
            element.endTime_ = endTime;
            element.outDuration_ = outDuration;
            element.clipLengthIndex_ = clipLengthIndex;

            return element;
        }


        private FacialMotionEnum getFacialMotionEnum(string facialName)
        {
            if (facialNameDic_.ContainsKey(facialName))
            {
                return facialNameDic_[facialName];
            }

            // Falls back to treating the name as a state name, so "01_tsuujo" resolves to the same
            // enum value as "tsuujo".
            if (facialNameFacialStateNameDic_.ContainsKey(facialName))
            {
                if (facialNameDic_.ContainsKey(facialNameFacialStateNameDic_[facialName]))
                {
                    return facialNameDic_[facialNameFacialStateNameDic_[facialName]];
                }
            }
            return FacialMotionEnum.None;
        }

    }
}
