/*
 * Base for a builder that takes one line of a chart file together with a string dictionary.
 */
namespace Valdezo.Game.NoteData.NoteDataBuilder
{
    public abstract class NoteDataManagerBuilder
    {
        public abstract void excuteParseLineForNoteDataManager(string line, System.Collections.Generic.Dictionary<string, string> musicDictionary);
    }
}
