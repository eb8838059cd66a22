/*
 * Keeps a read-only map from int keys to strings in a seekable stream and answers lookups by
 * seeking into it instead of loading it. The layout is an Int32 count, the keys in ascending
 * order, count+1 absolute offsets, then the UTF-8 string bytes. Value i spans offset i up to
 * offset i+1. SaveBinaryNames writes this layout from a SortedList, which gives the key order
 * BinarySearch depends on. All integers go through BitConverter and so use the machine's byte
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    internal abstract class Int32StringDictionary
    {
        private readonly Stream _stream;
        private readonly int _count;
        private readonly long _keysOffset;
        private readonly long _stringOffsets;
        /// <summary>
        /// Scratch buffer for ReadInt32; it is static, so every instance shares it.
        /// </summary>
        private static readonly byte[] Int32Array = new byte[4];

        protected Int32StringDictionary(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (!stream.CanRead)
                throw new ArgumentException("Stream must be readable.");
            if (!stream.CanSeek)
                throw new ArgumentException("Stream must be seekable.");
            if (stream.Length < 4)
                throw new ArgumentException("Invalid dictionary stream.");

            _stream = stream;
            // Always starts from 0, so the position the caller left the stream at doesn't matter.
            _stream.Seek(0, SeekOrigin.Begin);
            _count = ReadInt32();

            _keysOffset = 4;
            _stringOffsets = _keysOffset + (_count * 4);

            // Checks only that the key table fits; the offsets and string bytes are not validated.
            if (stream.Length < _stringOffsets)
                throw new ArgumentException("Invalid dictionary stream.");
        }

        private int ReadInt32()
        {
            _stream.Read(Int32Array, 0, 4);
            return BitConverter.ToInt32(Int32Array, 0);
        }

        private int BinarySearch(int codepoint)
        {
            var begin = 0;
            var end = _count - 1;

            while (begin <= end)
            {
                // Midpoint computed without adding begin and end, so the sum can't overflow.
                var index = begin + ((end - begin) >> 1);
                _stream.Seek(_keysOffset + (index * 4), SeekOrigin.Begin);
                var pivot = ReadInt32();

                if (pivot == codepoint)
                    return index;

                if (pivot < codepoint)
                    begin = index + 1;
                else
                    end = index - 1;
            }

            // A miss returns the bitwise complement of the insertion point, which is always
            // negative: for keys 0x41 and 0x42, searching 0x43 ends with begin 2 and returns -3.
            return ~begin;
        }

        public string this[int key]
        {
            get
            {
                var index = IndexOfKey(key);
                if (index < 0)
                    return null;

                return GetValueAtIndex(index);
            }
        }

        public IEnumerable<int> Keys
        {
            get
            {
                // Each step seeks before reading, so lookups made between iterations don't shift
                // the enumeration.
                for (int i = 0; i < _count; i++)
                {
                    _stream.Seek(_keysOffset + (i * 4), SeekOrigin.Begin);
                    yield return ReadInt32();
                }
            }
        }

        public IEnumerable<string> Values
        {
            get
            {
                for (int i = 0; i < _count; i++)
                    yield return GetValueAtIndex(i);
            }
        }

        public bool ContainsKey(int key)
        {
            return BinarySearch(key) >= 0;
        }

        public int IndexOfKey(int key)
        {
            var index = BinarySearch(key);
            if (index >= 0)
                return index;
            else
                return -1;
        }

        private string GetValueAtIndex(int index)
        {
            // Reads offsets i and i+1 back to back; the extra trailing offset lets this work for
            // the last entry too.
            _stream.Seek(_stringOffsets + (index * 4), SeekOrigin.Begin);
            var nameOffset = ReadInt32();
            var nameNextOffset = ReadInt32();

            var name = new byte[nameNextOffset - nameOffset];
            _stream.Seek(nameOffset, SeekOrigin.Begin);
            _stream.Read(name, 0, name.Length);

            return Encoding.UTF8.GetString(name);
        }

        public bool TryGetValue(int key, out string value)
        {
            var index = IndexOfKey(key);
            if (index < 0)
            {
                value = null;
                return false;
            }

            value = GetValueAtIndex(index);
            return true;
        }

        public static void SaveBinaryNames(SortedList<int, string> names, Stream binaryOutput)
        {
            if (names == null)
                throw new ArgumentNullException("names");
            if (binaryOutput == null)
                throw new ArgumentNullException("binaryOutput");
            if (!binaryOutput.CanWrite)
                throw new ArgumentException("Stream must be writeable.");
            if (!binaryOutput.CanSeek)
                throw new ArgumentException("Stream must be seekable.");

            // For {0x41: A, 0x42: BB} this sets the length to 4+8+8+4+3 = 27.
            binaryOutput.SetLength(4 + (names.Count * 4) + (names.Count * 4) + 4 + names.Values.Sum(v => v.Length));

            binaryOutput.Write(BitConverter.GetBytes(names.Count), 0, 4);
            for (int i = 0; i < names.Count; i++)
            {
                binaryOutput.Write(BitConverter.GetBytes(names.Keys[i]), 0, 4);
            }

            var stringOffsetsOffset = binaryOutput.Position;
            // Strings start after the count+1 offsets: in that example the keys end at 12 and the
            // strings begin at 24.
            var offset = stringOffsetsOffset + (names.Count * 4) + 4;
            for (int i = 0; i < names.Count; i++)
            {
                // Alternates between writing offset i into the table and writing the string bytes
                // at that offset; the next offset is wherever the write ended, giving 24, 25, 27
                // in the example.
                binaryOutput.Seek(stringOffsetsOffset + (i * 4), SeekOrigin.Begin);
                // checked makes an offset past int range throw OverflowException instead of
                // wrapping.
                binaryOutput.Write(BitConverter.GetBytes(checked((int)offset)), 0, 4);
                
                var bytes = Encoding.UTF8.GetBytes(names.Values[i]);
                binaryOutput.Seek(offset, SeekOrigin.Begin);
                binaryOutput.Write(bytes, 0, bytes.Length);
                offset = binaryOutput.Position;
            }

            // Sentinel offset after the last string, 27 in the example, from which the last
            // value's length is computed.
            binaryOutput.Seek(stringOffsetsOffset + (names.Count * 4), SeekOrigin.Begin);
            binaryOutput.Write(BitConverter.GetBytes(checked((int)offset)), 0, 4);
        }
    }
}
