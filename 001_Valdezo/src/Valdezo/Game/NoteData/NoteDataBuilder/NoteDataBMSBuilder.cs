/*
 * Parses a chart in a BMS-style text format, one line at a time, into per-bar timing and note
 * data. Each line enters through excuteParseLineForNoteDataManager. Header lines set the BPM, a
 * table of keyed BPM values, sound names and metadata. Bar lines of the form #BBBNN:data are split
 * into a bar index, a two-digit number and a string of two-character pairs, then routed into
 * resultDictionary_ and/or specificBpmBarDictionary_, where createBarData turns the pairs into
 * timed BMSNoteMaterial entries. The current BPM, pending BPM changes and the last bar touched
 * carry over from line to line, so the result depends on the order the lines are fed in.
 */
namespace Valdezo.Game.NoteData.NoteDataBuilder
{
    using Valdezo.Debug;
    using Valdezo.Scene.InGame;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class NoteDataBMSBuilder : NoteDataManagerBuilder
    {
        /// <summary>
        /// Bar index of the latest line whose number is 3; while isChangeNormalBpmExist_ is set,
        /// the first line of a different bar applies the last value in bpmChangeValueList_ as the
        /// new current BPM.
        /// </summary>
        private int normalBpmChangeBarIndex_;
        private bool isChangeNormalBpmExist_;
        /// <summary>
        /// Bar index of the latest line whose number is 8; while isChangeSpecificBpmExist_ is set,
        /// the first line of a different bar takes the current BPM from that bar's last keyed-BPM
        /// material.
        /// </summary>
        private int specificBpmChangeBarIndex_;
        private bool isChangeSpecificBpmExist_;
        /// <summary>
        /// BPM used for bars that have no change of their own; set by a plain #BPM header and
        /// replaced whenever a pending change is applied in createBarData.
        /// </summary>
        private double currentBpm_;
        /// <summary>
        /// Entries from the latest number-3 line, each holding its slot position
        /// (numerator_/denominator_) and its hex BPM text in playMusicList_[0]. createNoteData and
        /// createSpecificBPMData read this list to switch BPM mid-bar, and the list is replaced
        /// rather than merged by each new number-3 line.
        /// </summary>
        private List<BMSNoteMaterial> bpmChangeValueList_;

        /// <summary>
        /// Note and timing data keyed by bar index; the SortedDictionary keeps bars in ascending
        /// order regardless of input order.
        /// </summary>
        public SortedDictionary<int, BMSBarData> resultDictionary_;
        public string cueName_ = "CueSheet_Music_39";
        /// <summary>
        /// Keyed BPM values from #BPMxx headers, where xx is parsed as hex (for example #BPM0A 180
        /// stores key 10 with value 180.0).
        /// </summary>
        private Dictionary<int, double> specificBpmDictionary_;
        /// <summary>
        /// Per-bar data for number-8 lines, plus number-2 lines so the factor also applies here.
        /// createNoteData looks up the same bar index here to take keyed BPM timing.
        /// </summary>
        public SortedDictionary<int, BMSBarData> specificBpmBarDictionary_;
        /// <summary>
        /// Bar index of the last line routed into either dictionary, shared by both; it starts at
        /// -1, so the first bar finds no previous bar.
        /// </summary>
        private int preBarIndex_;

        public NoteDataBMSBuilder()
        {
            this.resultDictionary_ = new SortedDictionary<int, BMSBarData>();
            this.bpmChangeValueList_ = new List<BMSNoteMaterial>();
            this.specificBpmDictionary_ = new Dictionary<int, double>();
            this.specificBpmBarDictionary_ = new SortedDictionary<int, BMSBarData>();
            this.preBarIndex_ = -1;
        }

        public double CurrentBpm
        {
            get
            {
                return this.currentBpm_;
            }
            set
            {
                this.currentBpm_ = value;
            }
        }

        /// <summary>
        /// Set from #ENDTIME; stays 0 if the header is missing or its value does not parse.
        /// </summary>
        public double endTime_ { get; set; }

        public string mainBgmName_ { get; set; }

        /// <summary>
        /// Set to true only by an #ADDING_REDSOURCE header whose value is exactly "1" or "TRUE";
        /// any other value leaves it unchanged.
        /// </summary>
        public bool isAddingMusicResouce_ { get; private set; }

        /// <summary>
        /// Set from #PLAYLEVEL; -1 after Initialize means no level has been parsed.
        /// </summary>
        public int difficultyValue_ { get; private set; }

        public string title_ { get; private set; }

        /// <summary>
        /// Set from #ArrivalSecond; -1 after Initialize means the header was absent or its value
        /// did not parse.
        /// </summary>
        public double noteArrivalTime_ { get; private set; }

        /// <summary>
        /// Resets the header values, resultDictionary_, the keyed BPM table and the pending change
        /// list before a new chart is fed in. The default BPM here is 125 until a #BPM header
        /// replaces it.
        /// </summary>
        public void Initialize()
        {
            this.currentBpm_ = 125d;
            this.mainBgmName_ = string.Empty;
            this.cueName_ = string.Empty;
            this.resultDictionary_.Clear();
            this.endTime_ = 0d;
            this.difficultyValue_ = -1;
            this.title_ = string.Empty;
            this.noteArrivalTime_ = -1d;
            this.specificBpmDictionary_.Clear();
            this.bpmChangeValueList_.Clear();
        }

        /// <summary>
        /// Skips empty lines and lines starting with '*', '%' or ';'. Header parsing runs first;
        /// when it returns false, the same line is tried as bar data. Header lines such as #TITLE
        /// still end up ignored there, because their characters 1–3 are not a number.
        /// </summary>
        public override void excuteParseLineForNoteDataManager(string line, Dictionary<string, string> musicDictionary)
        {
            if (line.Length <= 0 || line[0] == '*' || line[0] == '%' || line[0] == ';')
            {
                return;
            }
            bool flag = this.parseHeaderData(ref line, ref musicDictionary);
            if (flag)
            {
                return;
            }
            this.parseBarData(ref line);
        }

        /// <summary>
        /// Tags are found with Contains, so a tag anywhere in the line matches, and the first
        /// matching branch wins in the order shown. A true result means the line is consumed. A
        /// false result passes it on to bar parsing. The value offsets equal the tag length plus
        /// one separator character (for example "#PLAYLEVEL" is 10 characters, so the value starts
        /// at 11).
        /// </summary>
        private bool parseHeaderData(ref string dataStr, ref Dictionary<string, string> musicDictionary)
        {
            int length = dataStr.Length;
            if (length > 4 && dataStr.Contains("#BPM"))
            {
                int num = 4;
                // A space is required. Without one, the line is not treated as a BPM header and
                // falls through to bar parsing.
                int num2 = dataStr.IndexOf(' ');
                if (num2 < 0)
                {
                    return false;
                }
                num = num2 + 1;
                // A space right after "#BPM" marks the plain form: "#BPM 150" sets the current BPM
                // to 150. A value that fails to parse falls back to 116 and is logged.
                if (num2 == 4)
                {
                    try
                    {
                        string s = dataStr.Substring(num);
                        this.currentBpm_ = int.Parse(s);
                        return true;
                    }
                    catch (FormatException)
                    {
                        this.currentBpm_ = 116.0;
                        Log.Error("BPM Parse ERROR!!!");
                        return true;
                    }
                }
                // Keyed form: "#BPM01 180.5" gives key "01" (hex, so 1) and value 180.5.
                // Dictionary.Add throws ArgumentException on a repeated key, and only
                // FormatException is caught here.
                string key = dataStr.Substring(4, num2 - 4);
                string input = dataStr.Substring(num);
                try
                {
                    double num3 = double.Parse(input);
                    int key2 = int.Parse(key, NumberStyles.AllowHexSpecifier);
                    this.specificBpmDictionary_.Add(key2, num3);
                }
                catch (FormatException)
                {
                    Log.Error("SpecificBPM Parse ERROR!!! bpmValue: " + input + " bpmKey: " + key);
                    return true;
                }
                return true;
            }
            else
            {
                if (length > 9 && dataStr.Contains("#cueName"))
                {
                    this.cueName_ = dataStr.Substring(9);
                    return true;
                }
                // "#WAVxx" stores the two characters at 4–5 as the key, with the text from index 6
                // up to the first '.' as the value (or to the end if there is no '.'). Adding a
                // key already in musicDictionary throws.
                if (length > 4 && dataStr.Contains("#WAV"))
                {
                    string key3 = dataStr.Substring(4, 2);
                    int length2 = dataStr.IndexOf('.');
                    length2 = ((length2 >= 0) ? (length2 - 6) : (dataStr.Length - 6));
                    string value = dataStr.Substring(6, length2);
                    musicDictionary.Add(key3, value);
                    return true;
                }
                if (length > 9 && dataStr.Contains("#ENDTIME"))
                {
                    string value2 = dataStr.Substring(9, length - 9);
                    try
                    {
                        this.endTime_ = double.Parse(value2);
                        return false;
                    }
                    catch (Exception e)
                    {
                        Log.Exception(e);
                        return false;
                    }
                }
                // The tag is 17 characters, so the value starts at 18; only an exact "1" or "TRUE"
                // sets the flag.
                if (length > 18 && dataStr.Contains("#ADDING_REDSOURCE"))
                {
                    string b = dataStr.Substring(18, length - 18);
                    if (b == "1" || b == "TRUE")
                    {
                        this.isAddingMusicResouce_ = true;
                        return false;
                    }
                    return false;
                }
                else
                {
                    if (length > 5 && dataStr.Contains("#BGM"))
                    {
                        this.mainBgmName_ = dataStr.Substring(5);
                        return false;
                    }
                    if (length > 11 && dataStr.Contains("#PLAYLEVEL"))
                    {
                        string value3 = dataStr.Substring(11);
                        try
                        {
                            this.difficultyValue_ = int.Parse(value3);
                            return false;
                        }
                        catch (Exception e2)
                        {
                            Log.Exception(e2);
                            return false;
                        }
                    }
                    if (length > 7 && dataStr.Contains("#TITLE"))
                    {
                        this.title_ = dataStr.Substring(7);
                        return false;
                    }
                    if (length > 15 && dataStr.Contains("#ArrivalSecond"))
                    {
                        string value4 = dataStr.Substring(15);
                        try
                        {
                            this.noteArrivalTime_ = double.Parse(value4);
                        }
                        catch (Exception e3)
                        {
                            Log.Exception(e3);
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Handles a bar line such as "#00111:0101": characters 1–3 give bar 1, the text from index
        /// 4 to just before ':' gives the number (here "11"), and everything after ':' is the pair
        /// string. Lines without a numeric bar or with ':' before index 5 are ignored.
        /// </summary>
        private void parseBarData(ref string dataStr)
        {
            int barIndex_ = -1;
            barIndex_ = this.parseBarNumber(ref dataStr);
            if (barIndex_ == -1)
            {
                return;
            }

            int num2 = dataStr.IndexOf(':') - 1;
            if (num2 < 4)
            {
                return;
            }
            string ccString = dataStr.Substring(4, num2 - 4 + 1);
            int num3 = this.parseCCString(ref ccString);
            // Numbers 4, 6, 7 and 9 are dropped here. Number 5 still reaches createBarData, where
            // it only triggers any pending BPM change and creates an empty bar entry.
            if ((num3 == 4) || (num3 == 6) || (num3 == 7) || (num3 == 9))
            {
                return;
            }
            // Number 8 goes only to specificBpmBarDictionary_, and number 2 goes to both
            // dictionaries so each keeps its own factor. Every other number goes to
            // resultDictionary_.
            if ((num3 != 8) && (num3 != 2))
            {
                this.addBMSBarDataToTargetDictionary(num3, barIndex_, num2, ref dataStr, ref this.resultDictionary_);
            }
            else if (num3 == 2)
            {
                this.addBMSBarDataToTargetDictionary(num3, barIndex_, num2, ref dataStr, ref this.resultDictionary_);
                this.addBMSBarDataToTargetDictionary(num3, barIndex_, num2, ref dataStr, ref this.specificBpmBarDictionary_);
            }
            else
            {
                this.addBMSBarDataToTargetDictionary(num3, barIndex_, num2, ref dataStr, ref this.specificBpmBarDictionary_);
            }
        }

        /// <summary>
        /// Creates the bar entry on first use, with prevBpm_ at the current BPM and the factor at
        /// 1.0, or reuses the existing one. It then lets createBarData fill it from the text after
        /// ':' (ccPartLastIndex + 2 skips the last number digit and the ':'). Both the bar and the
        /// previously touched bar are written back, because createBarData may update the previous
        /// bar's unitBarSec_.
        /// </summary>
        private void addBMSBarDataToTargetDictionary(int ccNum, int barIndex, int ccPartLastIndex, ref string dataStr, ref SortedDictionary<int, BMSBarData> targetDictionary)
        {
            bool flag = targetDictionary.ContainsKey(barIndex);
            if (!flag)
            {
                BMSBarData bmsBarData = new BMSBarData();
                bmsBarData.bmsNoteList_ = new List<BMSNoteData>();
                bmsBarData.prevBpm_ = currentBpm_;
                bmsBarData.startTime_ = 0.0;
                bmsBarData.barSecTime_ = 0.0;
                bmsBarData.magnification_ = 1.0;
                var stringValue = dataStr.Substring(ccPartLastIndex + 2);
                BMSBarData preBarData = new BMSBarData();
                preBarData.bmsNoteList_ = new List<BMSNoteData>();
                // When the previous bar is not in this dictionary, a fresh empty BMSBarData stands
                // in. It is passed to createBarData but not stored.
                if (targetDictionary.ContainsKey(preBarIndex_))
                {
                    preBarData = targetDictionary[preBarIndex_];
                }
                this.createBarData(ref bmsBarData, ccNum, ref stringValue, this.currentBpm_, barIndex, ref preBarData);
                targetDictionary.Add(barIndex, bmsBarData);
                if ((barIndex != preBarIndex_) && targetDictionary.ContainsKey(preBarIndex_))
                {
                    targetDictionary[preBarIndex_] = preBarData;
                }
            }
            else
            {
                var bmsBarData = targetDictionary[barIndex];
                var stringValue = dataStr.Substring(ccPartLastIndex + 2);
                BMSBarData preBarData = new BMSBarData();
                preBarData.bmsNoteList_ = new List<BMSNoteData>();
                if (targetDictionary.ContainsKey(preBarIndex_))
                {
                    preBarData = targetDictionary[preBarIndex_];
                }
                this.createBarData(ref bmsBarData, ccNum, ref stringValue, this.currentBpm_, barIndex, ref preBarData);
                targetDictionary[barIndex] = bmsBarData;
                if ((barIndex != preBarIndex_) && targetDictionary.ContainsKey(preBarIndex_))
                {
                    targetDictionary[preBarIndex_] = preBarData;
                }
            }
            this.preBarIndex_ = barIndex;
        }

        /// <summary>
        /// Reads characters 1–3 as a decimal bar number, so "#00111:..." gives 1. Any non-digit
        /// there yields -1, which the caller treats as not a bar line.
        /// </summary>
        private int parseBarNumber(ref string dataStr)
        {
            if (dataStr.Length < 4)
            {
                return -1;
            }
            try
            {
                var vStr = dataStr.Substring(1, 3);
                var vResult = int.Parse(vStr);
                return vResult;
            }
            catch (FormatException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Only the first two characters count, parsed as decimal. "00" and non-numeric text both
        /// return -1.
        /// </summary>
        private int parseCCString(ref string ccString)
        {
            var vLeft = ccString.Substring(0, 2);
            try
            {
                int num = int.Parse(vLeft);
                int num2 = num;
                if (num2 == 0)
                {
                    return -1;
                }
                return num;
            }
            catch (FormatException)
            {
                return -1;
            }
        }

        /// <summary>
        /// First applies any pending BPM change recorded by an earlier bar, then handles the line
        /// by its number. 1 fills a NoteType.None list, 2 sets the factor, 3 records BPM changes, 8
        /// builds keyed BPM timing, 5 does nothing further, and other numbers become notes whose
        /// button and fire type come from the number.
        /// </summary>
        private void createBarData(ref BMSBarData bmsBarData, int ccNum, ref string valueString, double bpmValue, int barIndex, ref BMSBarData preBmsBarData)
        {

            // A number-3 line only takes full effect once a line from a different bar arrives. For
            // example, after "#00203:0078", the first line of bar 3 sets the current BPM to hex 78
            // = 120, and that bar's prevBpm_ becomes 120.
            if (this.isChangeNormalBpmExist_ && this.normalBpmChangeBarIndex_ != barIndex && this.bpmChangeValueList_ != null && this.bpmChangeValueList_.Count > 0)
            {
                int num = this.bpmChangeValueList_.Count - 1;
                string text = this.bpmChangeValueList_[num].playMusicList_[0];
                this.bpmChangeValueList_.Clear();
                this.currentBpm_ = int.Parse(text, NumberStyles.HexNumber);
                bpmValue = this.currentBpm_;
                bmsBarData.prevBpm_ = this.currentBpm_;
                this.isChangeNormalBpmExist_ = false;
                this.normalBpmChangeBarIndex_ = -1;

                // When the change takes effect, a previous bar that has notes but no unitBarSec_
                // gets its barSecTime_ instead.
                if(preBmsBarData.bmsNoteList_ != null && preBmsBarData.bmsNoteList_.Count > 0)
                {
                    if(preBmsBarData.unitBarSec_ <= 0)
                    {
                        preBmsBarData.unitBarSec_ = preBmsBarData.barSecTime_;
                    }
                }
            }

            // After a number-8 bar, the next bar starts at the BPM of the last material in the
            // last note list stored for that bar.
            if (this.isChangeSpecificBpmExist_ && this.specificBpmChangeBarIndex_ != barIndex)
            {
                this.isChangeSpecificBpmExist_ = false;
                if (this.specificBpmBarDictionary_.ContainsKey(this.specificBpmChangeBarIndex_))
                {
                    BMSBarData bmsBarData2 = this.specificBpmBarDictionary_[this.specificBpmChangeBarIndex_];
                    if (bmsBarData2.bmsNoteList_ != null && this.specificBpmBarDictionary_[this.specificBpmChangeBarIndex_].bmsNoteList_.Count > 0)
                    {
                        var valueBmsBarData = this.specificBpmBarDictionary_[this.specificBpmChangeBarIndex_];
                        int index = valueBmsBarData.bmsNoteList_.Count - 1;
                        var valueBMSMaterialDataList = this.specificBpmBarDictionary_[this.specificBpmChangeBarIndex_].bmsNoteList_[index].noteList_;
                        if (valueBMSMaterialDataList != null && valueBMSMaterialDataList.Count > 0)
                        {
                            int index2 = valueBMSMaterialDataList.Count - 1;
                            var valueMaterial = valueBMSMaterialDataList[index2];
                            this.currentBpm_ = valueMaterial.bpm_;
                            bpmValue = this.currentBpm_;
                            bmsBarData.prevBpm_ = this.currentBpm_;
                        }
                    }
                }
            }
            switch (ccNum)
            {
                case 1:
                {
                    // Number 1 maps to ButtonType.None through getButtonType's default, so its
                    // data shares the bar's single None list. Only the first list created sets
                    // unitBarSec_ to its total time.
                    int index = bmsBarData.isExistSameButtonTypeNoteData(ButtonType.None);
                    if (index == -1)
                    {
                        BMSNoteData vNoteData = new BMSNoteData();
                        vNoteData.noteList_ = new List<BMSNoteMaterial>();
                        vNoteData.buttonType_ = this.getButtonType(ccNum);
                        bmsBarData.bmsNoteList_.Add(vNoteData);
                        double DivedValue = this.createNoteData(ref vNoteData.noteList_, ref valueString, bpmValue, NoteType.None, barIndex, bmsBarData.magnification_);
                        if (bmsBarData.unitBarSec_ <= 0)
                        {
                            bmsBarData.unitBarSec_ = DivedValue;
                        }
                    }
                    else
                    {
                        var buttonNoteData = bmsBarData.bmsNoteList_[index];
                        this.createNoteData(ref buttonNoteData.noteList_, ref valueString, bpmValue, NoteType.None, barIndex, bmsBarData.magnification_);
                    }
                }
                    break;
                case 2:
                {
                    // The factor scales the time of every later slot in this bar, so it only
                    // affects note lines of the same bar that come after it. Unparsable text
                    // resets it to 1.0.
                    try
                    {
                        bmsBarData.magnification_ = double.Parse(valueString);
                        int index = bmsBarData.isExistSameButtonTypeNoteData(ButtonType.None);
                        if (index == -1)
                        {
                            BMSNoteData vNoteData = new BMSNoteData();
                            vNoteData.noteList_ = new List<BMSNoteMaterial>();
                            vNoteData.buttonType_ = ButtonType.None;
                            bmsBarData.bmsNoteList_.Add(vNoteData);
                        }
                    }
                    catch (FormatException)
                    {
                        bmsBarData.magnification_ = 1.0;
                    }
                }
                    break;
                case 3:
                {
                    // Marks the change as pending for later bars and replaces bpmChangeValueList_.
                    // Later note lines of this same bar also switch BPM at the recorded slot
                    // positions. barSecTime_ is set only if the bar had no None list yet.
                    this.isChangeNormalBpmExist_ = true;
                    this.normalBpmChangeBarIndex_ = barIndex;
                    double arriveMeasureValue = this.createBpmChangeList(out this.bpmChangeValueList_, ref valueString, this.currentBpm_, bmsBarData.magnification_);
                    int index = bmsBarData.isExistSameButtonTypeNoteData(ButtonType.None);
                    if (index == -1)
                    {
                        BMSNoteData vNoteData = new BMSNoteData();
                        vNoteData.noteList_ = new List<BMSNoteMaterial>();
                        vNoteData.buttonType_ = ButtonType.None;
                        bmsBarData.bmsNoteList_.Add(vNoteData);
                        bmsBarData.barSecTime_ = arriveMeasureValue;
                    }
                }
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    break;
                case 8:
                {
                    // Keyed BPM timing is stored in the bar's None list. If a number-2 line of the
                    // same bar came first, that list already exists, so the logged branch below is
                    // taken; barSecTime_ is set either way.
                    specificBpmChangeBarIndex_ = barIndex;
                    isChangeSpecificBpmExist_ = true;

                    int index = bmsBarData.isExistSameButtonTypeNoteData(ButtonType.None);
                    if (index == -1)
                    {
                        BMSNoteData vNoteData = new BMSNoteData();
                        vNoteData.noteList_ = new List<BMSNoteMaterial>();
                        vNoteData.buttonType_ = getButtonType(ccNum);
                        bmsBarData.bmsNoteList_.Add(vNoteData);
                        double DivedValue = createSpecificBPMData(ref vNoteData.noteList_, ref valueString, bpmValue, NoteType.None, bmsBarData.magnification_);
                        bmsBarData.barSecTime_ = DivedValue;
                    }
                    else
                    {
                        Log.Error("Specific BPM is Only one line! not arrowed maluti defined");
                        var buttonNoteData = bmsBarData.bmsNoteList_[index];
                        double DivedValue = createSpecificBPMData(ref buttonNoteData.noteList_, ref valueString, bpmValue, NoteType.None, bmsBarData.magnification_);
                        bmsBarData.barSecTime_ = DivedValue;
                    }
                    break;
                }
                case 9:
                    break;
                default:
                    {
                    // Long or normal notes are decided by the number through getFireNoteType, and
                    // data for numbers that share a ButtonType is merged into one list.
                    int index = bmsBarData.isExistSameButtonTypeNoteData(getButtonType(ccNum));
                    NoteType fireType = getFireNoteType(ccNum);
                    if (index == -1)
                    {
                        BMSNoteData vNoteData = new BMSNoteData();
                        vNoteData.noteList_ = new List<BMSNoteMaterial>();
                        vNoteData.buttonType_ = getButtonType(ccNum);
                        bmsBarData.bmsNoteList_.Add(vNoteData);
                        double DivedValue = createNoteData(ref vNoteData.noteList_, ref valueString, bpmValue, fireType, barIndex, bmsBarData.magnification_);
                        if (bmsBarData.unitBarSec_ <= 0)
                        {
                            bmsBarData.unitBarSec_ = DivedValue;
                        }
                    }
                    else
                    {
                        var buttonNoteData = bmsBarData.bmsNoteList_[index];
                        createNoteData(ref buttonNoteData.noteList_, ref valueString, bpmValue, fireType, barIndex, bmsBarData.magnification_);
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Walks the pair string two characters at a time. Each pair other than "00" is read as a
        /// hex BPM and recorded at its slot position, and every slot's time is added using the BPM
        /// in force at that slot. For example, "0078" at 150 BPM with factor 1 gives 2 slots: slot
        /// 0 adds 240/150/2 = 0.8 s and slot 1 adds 240/120/2 = 1.0 s, returning 1.8. A pair that
        /// is not hex stops the walk.
        /// </summary>
        private double createBpmChangeList(out List<BMSNoteMaterial> bmsNoteDataList, ref string value, double bpm, double magnification)
        {
            bmsNoteDataList = new List<BMSNoteMaterial>();
            int num = value.Length;
            int i = 0;
            int num2 = num / 2;
            int num3 = 0;
            double num4 = 0d;
            int num8 = (int)bpm;
            // The loop condition skips a trailing odd character, while num2 = length / 2 still
            // counts only whole pairs.
            for (i = 0; i + 1 < value.Length; i += 2)
            {
                string text = value.Substring(i, 2);
                try
                {
                    if (text != "00")
                    {
                        num8 = int.Parse(text, NumberStyles.AllowHexSpecifier);
                        BMSNoteMaterial value2 = new BMSNoteMaterial();
                        value2.numerator_ = num3;
                        value2.denominator_ = num2;
                        value2.playMusicList_ = new List<string>();
                        value2.playMusicList_.Add(text);
                        bmsNoteDataList.Add(value2);
                    }
                }
                catch (FormatException)
                {
                    break;
                }
                // bpm / 4 then 60 / that is 240 / bpm, the seconds for a bar of four beats at that
                // BPM, divided across the bar's slots and scaled by the factor.
                double num5 = num8 / 4.0;
                double num6 = 60.0 / num5;
                double num7 = num6 / (double)num2 * magnification;
                num4 += num7;
                num3++;
            }
            return num4;
        }

        /// <summary>
        /// Builds one material per slot, "00" included. Each material records its slot position,
        /// the elapsed time at the slot's start (divdedValue_) and the BPM in force. The BPM comes
        /// from the keyed table when the pair is a key, otherwise from any bpmChangeValueList_
        /// entry at or before the slot, otherwise the BPM carried from the previous slot. Example
        /// with table {1: 180}, start BPM 120 and factor 1: "0001" gives slot 0 at 0 s (120 BPM,
        /// 1.0 s long) and slot 1 at 1.0 s (180 BPM, 0.667 s long), and the method returns about
        /// 1.667.
        /// </summary>
        private double createSpecificBPMData(ref List<BMSNoteMaterial> bmsNoteDataList, ref string value, double bpm, NoteType notesType, double magnification)
        {
            int num = value.Length;
            int i = 0;
            int num2 = num / 2;
            int num3 = 0;
            double num4 = 0d;
            for (i = 0; i + 1 < value.Length; i += 2)
            {
                string text = value.Substring(i, 2);
                try
                {
                    int num5 = -1;
                    if (this.bpmChangeValueList_ != null)
                    {
                        num5 = this.bpmChangeValueList_.Count;
                    }
                    try
                    {
                        int key;
                        // TryParse means a non-hex pair simply has no key instead of throwing.
                        // "00" parses to 0, which matches only if a key 0 was defined.
                        bool isKeyValid = int.TryParse(text, NumberStyles.AllowHexSpecifier, NumberFormatInfo.CurrentInfo, out key);
                        if (isKeyValid && this.specificBpmDictionary_.ContainsKey(key))
                        {
                            bpm = this.specificBpmDictionary_[key];
                        }
                        if (num5 > 0)
                        {
                            // All entries are checked in order, so the last entry whose position
                            // is at or before the slot wins. A slot whose pair matched a key keeps
                            // the keyed BPM.
                            for (int j = 0; j < num5; j++)
                            {
                                double num6 = this.bpmChangeValueList_[j].denominator_;
                                double num7 = this.bpmChangeValueList_[j].numerator_;
                                double num8 = num7 / num6;
                                double num9 = (double)num3 / (double)num2;
                                if (num9 >= num8 && !(isKeyValid && this.specificBpmDictionary_.ContainsKey(key)))
                                {
                                    bpm = (double)int.Parse(this.bpmChangeValueList_[j].playMusicList_[0], NumberStyles.HexNumber);
                                }
                            }
                        }
                        double num10 = bpm / 4.0;
                        double num11 = 60.0 / num10;
                        BMSNoteMaterial material = new BMSNoteMaterial();
                        material.numerator_ = num3;
                        material.denominator_ = num2;
                        double num12 = num11 / (double)num2 * magnification;
                        num4 += num12;
                        material.divdedValue_ = num4 - num12;
                        material.bpm_ = bpm;
                        material.playMusicList_ = new List<string>();
                        material.playMusicList_.Add(text);
                        material.fireNoteType_ = notesType;
                        // The list is ordered by BMSNoteMaterial's default comparison. When an
                        // equal material is already present, only this pair's text is appended to
                        // that material's playMusicList_.
                        int num13 = bmsNoteDataList.BinarySearch(material);
                        if (num13 < 0)
                        {
                            num13 = ~num13;
                            bmsNoteDataList.Insert(num13, material);
                        }
                        else
                        {
                            BMSNoteMaterial vMaterial = new BMSNoteMaterial();
                            vMaterial = bmsNoteDataList[num13];
                            vMaterial.playMusicList_.Add(text);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Exception(e);
                    }
                }
                catch (FormatException)
                {
                    break;
                }
                num3++;
            }
            return num4;
        }

        /// <summary>
        /// Walks the pair string slot by slot, tracking elapsed time in num4. Each slot's BPM comes
        /// from bpmChangeValueList_, or from this bar's keyed BPM materials when
        /// specificBpmBarDictionary_ already holds the bar. Every slot advances the time, but only
        /// pairs other than "00" produce a material. Example at 120 BPM with factor 1: "0011" gives
        /// slot 0 empty (+1.0 s) and slot 1 a note at 1.0 s, returning 2.0.
        /// </summary>
        private double createNoteData(ref List<BMSNoteMaterial> bmsNoteDataList, ref string value, double bpm, NoteType notesType, int barIndex, double magnification)
        {
            int num = value.Length;
            int i = 0;
            int num2 = num / 2;
            int num3 = 0;
            double num4 = 0d;
            for (i = 0; i + 1 < value.Length; i += 2)
            {
                string text = value.Substring(i, 2);
                try
                {
                    int num5 = -1;
                    if (this.bpmChangeValueList_ != null)
                    {
                        num5 = this.bpmChangeValueList_.Count;
                    }

                    if (num5 > 0)
                    {
                        // As in createSpecificBPMData, the last change entry at or before this
                        // slot's position sets the BPM. The change values are read as hex.
                        for (int j = 0; j < num5; j++)
                        {
                            double num6 = this.bpmChangeValueList_[j].denominator_;
                            double num7 = this.bpmChangeValueList_[j].numerator_;
                            double num8 = num7 / num6;
                            double num9 = (double)num3 / (double)num2;
                            if (num9 >= num8)
                            {
                                bpm = (double)int.Parse(this.bpmChangeValueList_[j].playMusicList_[0], NumberStyles.HexNumber);
                            }
                        }
                    }

                    double num10 = bpm / 4.0;
                    double num11 = 60.0 / num10;
                    BMSNoteMaterial material = new BMSNoteMaterial();
                    material.numerator_ = num3;
                    material.denominator_ = num2;
                    material.bpm_ = bpm;
                    double currentNoteArriveValue = (double)num3 / (double)num2 * num11;

                    // Picks the last keyed material whose position is not past this slot. With
                    // materials at 0 and 0.5 and a slot at 0.75, the loop ends at 2 and steps back
                    // to 1. That material's BPM then drives this slot's timing, so the number-8
                    // line must precede the note lines of the same bar.
                    if (this.specificBpmBarDictionary_.ContainsKey(barIndex))
                    {
                        double specificValue = ((double)num3 / (double)num2);
                        List<BMSNoteData> noteDataList = this.specificBpmBarDictionary_[barIndex].bmsNoteList_;
                        if (noteDataList != null && noteDataList.Count > 0)
                        {
                            List<BMSNoteMaterial> valueList = noteDataList[noteDataList.Count - 1].noteList_;
                            if (valueList != null && valueList.Count > 0)
                            {
                                int bmsNoteBPMListIndex = valueList.Count;
                                int materialIndex;
                                for (materialIndex = 0; materialIndex < bmsNoteBPMListIndex; materialIndex++)
                                {
                                    if (((double)valueList[materialIndex].numerator_ / (double)valueList[materialIndex].denominator_) > specificValue)
                                    {
                                        break;
                                    }
                                }

                                if (materialIndex > 0)
                                {
                                    materialIndex--;
                                }

                                if (materialIndex >= bmsNoteBPMListIndex)
                                {
                                    Log.Error("materilaListIndex is over");
                                    materialIndex = bmsNoteBPMListIndex - 1;
                                }

                                BMSNoteMaterial valueMaterial = new BMSNoteMaterial();
                                valueMaterial = valueList[materialIndex];
                                if (valueMaterial.denominator_ != 0)
                                {
                                    currentNoteArriveValue = valueMaterial.divdedValue_;
                                    material.bpm_ = valueMaterial.bpm_;
                                    bpm = material.bpm_;
                                }
                                else
                                {
                                    Log.Warning("SpecificBPM not affected!!!!!!!!!!!! dividedValue: "+ currentNoteArriveValue + " barIndex: " + barIndex + " numerator: " + num3 + " dividedNum: " + num2);
                                }
                            }
                            else
                            { 
                                if (valueList == null)
                                { 
                                    Log.Warning("valueBMSMaterialDataList is null");
                                }
                            }
                        }
                        else
                        {
                            Log.Warning("valueBMSNoteDataList is null or valueBMSNoteDataList count <= 0");
                        }
                    }
                    // A note's divdedValue_ is the elapsed time at the start of its slot, computed
                    // from the slot BPMs of all earlier slots in this line. The note is inserted
                    // in sorted order or merged into an equal existing material.
                    if (text != "00")
                    {

                        material.divdedValue_ = num4;
                        double num12 = material.bpm_ / 4.0;
                        double num13 = 60.0 / num12;
                        num4 += num13 / (double)num2 * magnification;
                        material.playMusicList_ = new List<string>();
                        material.playMusicList_.Add(text);
                        material.fireNoteType_ = notesType;
                        int num14 = bmsNoteDataList.BinarySearch(material);
                        if (num14 < 0)
                        {
                            num14 = ~num14;
                            bmsNoteDataList.Insert(num14, material);
                        }
                        else
                        {
                            BMSNoteMaterial vMaterial = new BMSNoteMaterial();
                            vMaterial = bmsNoteDataList[num14];
                            vMaterial.playMusicList_.Add(text);
                        }
                    }
                    else
                    {
                        double num12 = material.bpm_ / 4.0;
                        double num13 = 60.0 / num12;
                        num4 += num13 / (double)num2 * magnification;
                    }
                }
                catch (FormatException)
                {
                    break;
                }
                num3++;
            }
            return num4;
        }

        /// <summary>
        /// Maps the two-digit number to a button. Numbers 11–19 and 21 pair with 51–59 and 61 (for
        /// example 16 and 56 both give Girl1), and the listed 22–29 and 62–69 numbers give
        /// MirrorBall. 10, 20, 50 and any unlisted number give None.
        /// </summary>
        private ButtonType getButtonType(int index)
        {
            int num = index;
            switch (num)
            {
                case 10:
                case 20:
                case 50:
                    return ButtonType.None;

                case 16:
                case 56:
                    return ButtonType.Girl1;

                case 11:
                case 51:
                    return ButtonType.Girl2;

                case 12:
                case 52:
                    return ButtonType.Girl3;

                case 13:
                case 53:
                    return ButtonType.GirlLeader;

                case 14:
                case 54:
                    return ButtonType.MirrorBall;

                case 15:
                case 55:
                    return ButtonType.GirlGuest;

                case 18:
                case 58:
                    return ButtonType.Girl4;

                case 19:
                case 59:
                    return ButtonType.Girl5;

                case 21:
                case 61:
                    return ButtonType.Girl6;

                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 28:
                case 29:
                case 62:
                case 63:
                case 64:
                case 65:
                case 66:
                case 68:
                case 69:
                    return ButtonType.MirrorBall;
                default:
                    return ButtonType.None;
            }
        }

        /// <summary>
        /// Numbers 50 to 61 inclusive give Long and all others give Normal, so 56 yields a long
        /// note on the same button that 16 yields as a normal one.
        /// </summary>
        private NoteType getFireNoteType(int index)
        {
            NoteType noteType = NoteType.Normal;
            if (index > 49 && index < 62)
            {
                noteType = NoteType.Long;
            }
            return noteType;
        }
    }
}
