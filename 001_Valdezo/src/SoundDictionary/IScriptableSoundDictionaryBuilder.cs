using System;

namespace SoundDictionary
{
    /// <summary>
    /// Builds the cue name / cue sheet tables (ScriptableSoundDictionary) from one source.
    /// </summary>
    public interface IScriptableSoundDictionaryBuilder
    {
        ScriptableSoundDictionary ResultSSDictionary { get; }

        bool IsLoadCompleted { get; }

        void CreateScripatableSoundDictionary(string filePath, Action endAction);
    }
}
