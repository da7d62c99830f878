/*
 * Writes timestamped, level-filtered lines to a text file under Application.dataPath from a Unity
 * component. Open only records the target path. The StreamWriter is created lazily on the first
 * write that passes the level filter: it truncates the file on that first write and appends on any
 * later reopen. Lines are buffered until Flush or Close, and OnDestroy calls Close.
 */
using UnityEngine;
using System.IO;

public class LogWriter : MonoBehaviour
{
    /// <summary>
    /// Lower values are more severe; WriteLine keeps a line only when its level is at or below the
    /// configured _logLevel.
    /// </summary>
    public enum LogLevel
    {
        FATAL = 0,
        ERROR = 1,
        WARN = 2,
        INFO = 3,
        DEBUG = 4,
        TRACE = 5,

        /// <summary>
        /// Alias with the same value as INFO (3).
        /// </summary>
        WRITE_DEFAULT = INFO,
    }

    /// <summary>
    /// When set in the inspector, Awake opens this path automatically.
    /// </summary>
    [SerializeField]
    private string _defaultLogFile;    // can write file path
    private string _filePath;          // write file path
    private FileInfo _fileInfo;        // write target
    private StreamWriter _streamWriter;
    private bool _appendText;          // true once the file has been created
    [SerializeField]
    private LogLevel _logLevel = LogLevel.INFO;
    public LogLevel logLevel { get { return _logLevel; } set { _logLevel = value; } }

    void Awake()
    {
        // default is open
        if (false == string.IsNullOrEmpty(_defaultLogFile))
        {
            Open(_defaultLogFile);
        }
    }

    void OnDestroy()
    {
        Close();
    }

    /// <summary>
    /// set write file
    /// </summary>
    /// <param name="fileName">file path appended to Application.dataPath</param>
    public bool Open(string fileName)
    {
        if (null != _fileInfo)
        {
            Debug.LogError("LogWriterBase: already open file.");
            return false;   /* withdrawal error */
        }

        // Joined without a separator: with dataPath "/App/Data", fileName "/log.txt" gives
        // "/App/Data/log.txt", while "log.txt" would give "/App/Datalog.txt".
        _filePath = Application.dataPath + fileName;

        // target file info
        _fileInfo = new System.IO.FileInfo(_filePath);

        Debug.Log("logfile opened. " + _filePath);
        return true;
    }

    public bool WriteFatal(string line)
    {
        return WriteLine(LogLevel.FATAL, line);
    }

    public bool WriteError(string line)
    {
        return WriteLine(LogLevel.ERROR, line);
    }

    public bool WriteWarn(string line)
    {
        return WriteLine(LogLevel.WARN, line);
    }

    public bool WriteInfo(string line)
    {
        return WriteLine(LogLevel.INFO, line);
    }

    public bool WriteDebug(string line)
    {
        return WriteLine(LogLevel.DEBUG, line);
    }

    public bool WriteTrace(string line)
    {
        return WriteLine(LogLevel.TRACE, line);
    }

    public bool WriteLine(LogLevel level, string line)
    {
        // Filtered lines count as success: with _logLevel INFO (3), WriteDebug (4) returns true
        // without writing anything.
        if (level > _logLevel) return true;

        if (null == _fileInfo)
        {
            Debug.LogError("LogWriterBase: file not open.");
            return false;   /* withdrawal error */
        }

        if (null == _streamWriter)
        {
            // The first opening truncates any existing file; _appendText then makes every reopen
            // after Close append instead.
            if (_appendText)
            {
                _streamWriter = _fileInfo.AppendText();
            }
            else
            {
                _streamWriter = _fileInfo.CreateText();
                _appendText = true;
            }
        }

        // write text
        _streamWriter.WriteLine(GetHeader() + line);
        return true;
    }

    public void Flush()
    {
        if (null != _streamWriter)
        {
            _streamWriter.Flush();
        }
    }

    /// <summary>
    /// Clears only the writer and keeps _fileInfo, so a later WriteLine reopens the same file in
    /// append mode while Open keeps refusing a new path.
    /// </summary>
    public void Close()
    {
        if (null != _streamWriter)
        {
            // close file
            _streamWriter.Flush();
            _streamWriter.Close();
            _streamWriter = null;
            Debug.Log("logfile closed. " + _filePath);
        }
    }

    string GetHeader()
    {
        // Local time in the current culture's default format.
        var header = "[" + System.DateTime.Now.ToString() + "]:";

        return header;
    }

}
