using System;
using System.Runtime.InteropServices;

namespace Velberel.TrainTable.Data.Serialization.DataRecordStructure
{
    /// <summary>
    /// Compact records of one board, written by the serializers as raw structure bytes.
    /// Integer fields that hold text are indexes into the context string table;
    /// byte fields are codes of the context font and culture tables.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ParamInfo
    {
        public string PUUID;
        public string param;
        public string paramValue;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NoteInfo
    {
        public int idNote;
        public string text;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LocalityInfo
    {
        public int idLocality;
        public string Name;
        public string odName;
        public char traffic;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DetailSymbolInfo
    {
        public int idReference;
        public char symbol;
        public byte fontClass;
        public short incremental;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DetailNoteInfo
    {
        public int idReference;
        public int puuid;
        public int idNote;
        public byte culture;
        public char symbol;
        public byte fontClass;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TimeInfo
    {
        public int idTrainTime;
        public int idTrainTable;
        public short time;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TrainInfo
    {
        public int idTrainTable;
        public int trainNumber;
        public int trainName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TimeSymbolInfo
    {
        public int idTrainTime;
        public char symbol;
        public byte fontClass;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TimeNoteInfo
    {
        public int idTrainTable;
        public int puuid;
        public int idNote;
        public byte culture;
        public char symbol;
        public byte fontClass;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLocalityInfo
    {
        public int idTableLocality;
        public char apSymbol;
        public int idlocality;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableInfo
    {
        public int tableName;
        public int tableNumber;
    }
}
