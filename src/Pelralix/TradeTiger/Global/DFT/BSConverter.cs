/*
 * Turns objects into a length-prefixed byte stream and rebuilds objects from such streams by
 * reflection, walking public fields (ConvertToByte, ConvertToStruct) or properties
 * (ConvertToByteProp and the ConvertToStructProp family) in the order reflection returns them.
 * Writers first size the whole record, allocate one buffer and fill it at a running offset.
 * Readers move a caller-held offset forward by ref as they consume bytes. Numbers are byte-swapped
 * around BitConverter, strings carry a length prefix before ASCII text, and arrays recurse per
 * element. Each Convert method catches any exception, logs it and returns null or default(T).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// this class is used to provide a struct to byte method
    /// and then byte to struct method
    /// </summary>
    public class BSConverter
    {
        /// <summary>
        /// converter constructor
        /// </summary>
        public BSConverter()
        {
        }

        /// <summary>
        /// this method is used to provide a block to byte converter
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isBse64Encoding"></param>
        /// <param name="isLittleEndian"></param>
        /// <param name="isRootObject"></param>
        /// <returns></returns>
        public static byte[] ConvertToByte(object obj, bool isBse64Encoding = true, bool isLittleEndian = true,
            bool isRootObject = true)
        {
            byte[] buffer = null;

            try
            {
                var listBytes = new List<byte[]>();
                // Only public instance fields take part. The sizing loop and the writing loop both
                // walk this same array, so each size counted in the first pass matches a write in
                // the second.
                var fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
                var totSize = 0;

                // First pass: add up the bytes every field will take, so that one buffer can be
                // allocated up front.
                foreach (var fieldInfo in fields)
                {
                    if (fieldInfo.FieldType.IsArray)
                    {
                        var arrRec = fieldInfo.GetValue(obj);
                        // A null array field adds nothing here and writes nothing below.
                        if (arrRec != null)
                        {
                            var origRec = (Array)fieldInfo.GetValue(obj);
                            for (var i = 0; i < origRec.Length; i++)
                            {
                                // Each element is sized by converting it as a non-root record,
                                // with no 2-byte header, so nested arrays and strings are counted
                                // exactly as they will be written. If the nested call fails it
                                // returns null, its Length throws, and the outer catch makes the
                                // whole result null.
                                totSize += ConvertToByte(origRec.GetValue(i), isBse64Encoding, isLittleEndian, false).Length;
                            }
                        }
                    }
                    else if (fieldInfo.FieldType != typeof(string))
                    {
                        // Sizes come from the written type, not the declared one: an enum counts
                        // as its underlying integer and a bool as an int, so a bool field adds 4
                        // bytes.
                        totSize += Marshal.SizeOf(GetWriteType(fieldInfo.FieldType));
                    }
                    else
                    {
                        // A string costs a 2-byte length prefix plus one byte per character, since
                        // it is written as ASCII. A null string costs only the 2 bytes. For
                        // example, "ABC" adds 5.
                        totSize += 2;
                        if (fieldInfo.GetValue(obj) != null)
                        {
                            totSize += ((string)fieldInfo.GetValue(obj)).Length;
                        }
                    }
                }

                var offSet = 0;
                // Only the outermost call gets a record header. Nested element calls pass false,
                // so element bytes are joined without headers.
                if (isRootObject)
                {
                    //assigning length of the total record and converting to byte stream
                    buffer = new byte[totSize + 2];
                    // The header holds the buffer length including the header itself, so a totSize
                    // of 10 writes 12. A record has to stay within short range for this header to
                    // hold its length.
                    var blen = BitConverter.GetBytes((short)buffer.Length);
                    if (isLittleEndian)
                    {
                        // BitConverter returns host byte order. Reversing it on a little-endian
                        // host puts the most significant byte first, so 12 is written as 00 0C.
                        // The same flip is applied to every number written below.
                        Array.Reverse(blen);
                    }
                    Buffer.BlockCopy(blen, 0, buffer, 0, 2);
                    offSet = offSet + 2;
                }
                else
                {
                    buffer = new byte[totSize];
                }

                // Second pass: write each field at the running offset, in the same order used for
                // sizing.
                foreach (var field in fields)
                {
                    // recordBufferLen is how many bytes of arrRecord the shared copy at the end of
                    // the loop writes. String prefixes are written separately, before that copy.
                    short recordBufferLen = 0;
                    var arrRecord = new byte[0];
                    if (field.FieldType.IsArray)
                    {
                        var rec = (Array) field.GetValue(obj);
                        // Elements are written back to back with no count and no per-element
                        // length, so nothing in the output records how many elements there were.
                        for (var j = 0; rec != null && j < rec.Length; j++)
                        {
                            var tempRec = ConvertToByte(rec.GetValue(j), true, isLittleEndian, false);
                            listBytes.Add(tempRec);
                        }

                        arrRecord = listBytes.SelectMany(q => q).ToArray();
                        // The total was already counted in the first pass, so these bytes fit
                        // inside the buffer at the current offset.
                        recordBufferLen = (short)arrRecord.Length;
                    }
                    else if (field.FieldType == typeof(string))
                    {
                        var val = (string) field.GetValue(obj);
                        // The prefix is the character count. It equals the ASCII byte count
                        // because Encoding.ASCII writes one byte per character, turning non-ASCII
                        // characters into '?'. A null string writes a zero length and no text.
                        recordBufferLen = val == null ? (short) 0 : (short) val.Length;
                        byte[] blen = BitConverter.GetBytes(recordBufferLen);
                        if (isLittleEndian)
                        {
                            Array.Reverse(blen);
                        }
                        Buffer.BlockCopy(blen, 0, buffer, offSet, 2);
                        offSet = offSet + 2;
                        if (val != null)
                        {
                            arrRecord = Encoding.ASCII.GetBytes(val);
                        }
                    }
                    else
                    {
                        // GetWriteType maps enums to their underlying type and bool to int.
                        // Convert.ChangeType then turns the value into that type, so true becomes
                        // 1 and an enum becomes its number.
                        var fieldType = GetWriteType(field.FieldType);
                        recordBufferLen = (short) Marshal.SizeOf(fieldType);
                        var cnv = fieldType == field.FieldType ? field.GetValue(obj) : Convert.ChangeType(field.GetValue(obj), fieldType);
                        // The dynamic call picks the BitConverter.GetBytes overload that matches
                        // the runtime type of cnv.
                        arrRecord = (byte[]) (BitConverter.GetBytes((dynamic) cnv));
                        // Resize makes the byte count equal the marshaled size before the flip: it
                        // drops extra bytes or pads with zeros.
                        Array.Resize(ref arrRecord, recordBufferLen);

                        if (isLittleEndian)
                        {
                            Array.Reverse(arrRecord);
                        }
                    }
                    // Copies exactly recordBufferLen bytes. For a string these are its text after
                    // the prefix; for an array they are the joined element records.
                    Buffer.BlockCopy(arrRecord, 0, buffer, offSet, recordBufferLen);
                    offSet = offSet + recordBufferLen;
                    // Clearing here keeps one array field's element bytes from being written again
                    // in front of the next array field's.
                    listBytes.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from a nested element, is logged and reaches the
                // caller as a null buffer rather than an exception.
                GblMethods.WriteLog(GeneralEvents.Reference, null, "BSConverter:" + ex.ToString());
                buffer = null;
            }
            return buffer;
        }

        /// <summary>
        /// this method is used to provide size of the structure
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int GetTotalSize(object obj)
        {
            // Counts only public instance fields and adds no header, so the result is the record
            // body alone. Non-string field types go straight to Marshal.SizeOf, without the enum
            // and bool mapping or the per-element array walk that ConvertToByte uses for its
            // sizes.
            var fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            var totalSize = 0;

            foreach (var fieldInfo in fields)
            {
                if (fieldInfo.FieldType != typeof(string))
                {
                    totalSize += Marshal.SizeOf(fieldInfo.FieldType);
                }
                else
                {
                    // Strings add the same 2-byte prefix plus character count as in ConvertToByte.
                    // A null string adds only 2.
                    totalSize += 2;
                    if (fieldInfo.GetValue(obj) != null)
                    {
                        totalSize += ((string)fieldInfo.GetValue(obj)).Length;
                    }
                }
            }

            return totalSize;
        }

        /// <summary>
        /// this method is used to provide a byte block to struct method
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bData">coming byte stream</param>
        /// <param name="offSet">offset of the stream</param>
        /// <param name="objType">object type if generic type is not given while calling the method</param>
        /// <param name="isOldStructLen">old records are not written to cap for length so we have used this paramater</param>
        /// <param name="recCountLength">record count length, default length is 4 bytes</param>
        /// <param name="recSizeLength">individual record length, default length is 2 bytes</param>
        /// <param name="isBse64Encoding">as java supports base 64, this value is defaulted as static base64.bigendian</param>
        /// <param name="isLittleEndian">as in the ISS format we receive littleendian, we have default the variable to true</param>
        /// <returns>converted object</returns>
        public static T ConvertToStruct<T>(byte[] bData, ref int offSet, Type objType = null, bool isOldStructLen = false, int recCountLength = 4, int recSizeLength = 2, bool isBse64Encoding = true, bool isLittleEndian = true)
        {
            try
            {
                T objStruct;

                // An array target is read as a record count followed by that many length-prefixed
                // records. Either the generic type or objType can mark the target as an array.
                if (typeof(T).IsArray || objType != null && objType.IsArray)
                {
                    // The count bytes are reversed inside bData itself, whatever isLittleEndian
                    // says, so BitConverter reads a most-significant-first count correctly on a
                    // little-endian host. Because the input is changed in place, the same buffer
                    // cannot be decoded a second time from the same offset.
                    Array.Reverse(bData, offSet, recCountLength);
                    // Each record needs at least recSizeLength bytes for its length, so the count
                    // is capped by the bytes left after the count field. For example, 20 bytes at
                    // offset 0 with a 4-byte count and 2-byte sizes allow at most (20-0-4)/2 = 8
                    // records; a count of 9, or a negative one, throws and the method returns
                    // default. Math.Max keeps a zero recSizeLength from dividing by zero.
                    var recordCount = CheckLength(recCountLength == 4
                        ? BitConverter.ToInt32(bData, offSet)
                        : BitConverter.ToInt16(bData, offSet),
                        (bData.Length - offSet - recCountLength) / Math.Max(recSizeLength, 1));
                    // Activator with one argument calls the array constructor, which gives an
                    // array of recordCount elements. A count of zero gives an empty array and
                    // skips the loop.
                    objStruct = (T)Activator.CreateInstance(objType ?? typeof(T), new object[] { recordCount });
                    offSet = offSet + recCountLength;
                    for (var i = 0; i < recordCount; i++)
                    {
                        // Each record length is flipped in place, like the count.
                        Array.Reverse(bData, offSet, recSizeLength);
                        var buffLen = recSizeLength == 2
                            ? BitConverter.ToInt16(bData, offSet)
                            : BitConverter.ToInt32(bData, offSet);
                        offSet = offSet + recSizeLength;
                        // The length is checked against the bytes left before allocating. The
                        // record is then copied into its own buffer, so the nested call starts at
                        // offset 0 and cannot run past the end of the record.
                        var tempByt = new byte[CheckLength(buffLen, bData.Length - offSet)];
                        var tempOffSet = 0;
                        Buffer.BlockCopy(bData, offSet, tempByt, 0, tempByt.Length);

                        // With isOldStructLen, the nested call uses 2-byte counts and sizes
                        // instead of the caller's lengths.
                        var tempObj = ConvertToStruct<object>(tempByt, ref tempOffSet,
                            objStruct.GetType().GetElementType(), isOldStructLen,
                            isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength);

                        // The outer offset has already passed the length prefix. It now moves on
                        // by the number of bytes the nested call consumed from the copied record.
                        offSet = offSet + tempOffSet;

                        // If the element decoded to an array, that array is returned as the whole
                        // result and the remaining records are not read. A null element from a
                        // failed nested call makes GetType throw, so the method returns default.
                        if (tempObj.GetType().IsArray)
                        {
                            return (T) tempObj;
                        }

                        ((Array) (object) objStruct).SetValue(tempObj, i);
                    }
                }
                else
                {
                    if (objType == null)
                    {
                        objStruct = (T) Activator.CreateInstance(typeof(T));
                    }
                    else
                    {
                        objStruct = (T) Activator.CreateInstance(objType);
                    }
                    // The instance is boxed once so that FieldInfo.SetValue updates the same copy.
                    // Setting fields on an unboxed struct would change a temporary, and the values
                    // would be lost.
                    object boxedStruct = objStruct;
                    var fields = objStruct.GetType().GetFields();

                    foreach (var field in fields)
                    {
                        // Running out of bytes ends decoding early. Fields not reached keep their
                        // default values.
                        if (bData.Length == offSet)
                        {
                            return (T) boxedStruct;
                        }

                        var newOff = 0;

                        if (field.FieldType.IsArray)
                        {
                            // Array fields are read from the same stream at the current offset,
                            // which moves forward by ref. The cast to object[] only succeeds for
                            // arrays whose elements are reference types.
                            var tempObj
                                = ConvertToStruct<object[]>(bData, ref offSet, field.FieldType, isOldStructLen,
                                    isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength);
                            field.SetValue(boxedStruct, tempObj);
                        }
                        else
                        {
                            byte[] tempByt;

                            // A string is a 2-byte length followed by that many ASCII bytes. The
                            // length becomes newOff, and the shared copy below reads the text.
                            if (field.FieldType == typeof(string))
                            {
                                tempByt = new Byte[2];
                                Buffer.BlockCopy(bData, offSet, tempByt, 0, 2);
                                if (isLittleEndian)
                                {
                                    Array.Reverse(tempByt);
                                }
                                offSet = offSet + 2;
                                newOff = (int)BitConverter.ToInt16(tempByt, 0);
                            }
                            else if (field.FieldType.IsClass)
                            {
                                // Four bytes are skipped before a nested class, then its fields
                                // are read straight from bData. The continue avoids the value read
                                // below.
                                offSet = offSet + 4;
                                var tempObj = ConvertToStruct<object>(bData, ref offSet, field.FieldType, isOldStructLen,
                                    isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength);
                                field.SetValue(boxedStruct, tempObj);
                                continue;
                            }
                            else if (field.FieldType.IsEnum)
                            {
                                // An enum reads as many bytes as its underlying type and is
                                // flipped in place in bData. It is not flipped again below,
                                // because an enum type is not primitive.
                                newOff = (short) Marshal.SizeOf(field.FieldType.GetEnumUnderlyingType());
                                Array.Reverse(bData, offSet, newOff);
                            }
                            else
                            {
                                // Other value types read their marshaled size, for example 4 for
                                // int or bool and 8 for long or double.
                                newOff = Marshal.SizeOf(field.FieldType);
                            }
                            tempByt = new Byte[newOff];
                            Buffer.BlockCopy(bData, offSet, tempByt, 0, newOff);

                            if (isLittleEndian)
                            {
                                // Only primitives are flipped here; string text keeps its byte
                                // order.
                                if (field.FieldType.IsPrimitive)
                                {
                                    Array.Reverse(tempByt);
                                }
                            }
                            // TypeConversion reads the flipped bytes in host order. For a bool,
                            // the wire bytes 00 00 00 01 become 01 00 00 00, and byte 0 gives
                            // true.
                            field.SetValue(boxedStruct, TypeConversion(tempByt, field.FieldType));
                            offSet = offSet + newOff;
                        }
                    }
                    objStruct = (T) boxedStruct;
                }

                return objStruct;
            }
            catch (Exception ex)
            {
                GblMethods.WriteLog(GeneralEvents.Reference, null, "BSConverter:" + ex.ToString());
                // The caller gets default(T), which is null for reference types. offSet keeps
                // whatever position was reached before the failure.
                return default(T);
            }
        }

        /// <summary>
        /// this method is used to check a length read from the stream against the bytes available
        /// </summary>
        /// <param name="length"></param>
        /// <param name="available"></param>
        /// <returns></returns>
        private static int CheckLength(int length, int available)
        {
            // Rejects lengths read from the data before they size an allocation or a copy. For
            // example, length 10 with 6 bytes available throws ArgumentOutOfRangeException, which
            // the calling Convert method catches and turns into default(T).
            if (length < 0 || length > available)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            return length;
        }

        /// <summary>
        /// this method is used to provide the type written for a field value
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static Type GetWriteType(Type type)
        {
            // Enums are written as their underlying integer type.
            if (type.IsEnum)
            {
                return type.GetEnumUnderlyingType();
            }
            // bool becomes int so that Marshal.SizeOf, ChangeType and BitConverter all agree on 4
            // bytes. Other types pass through unchanged.
            return type == typeof(bool) ? typeof(int) : type;
        }

        /// <summary>
        /// this method is used to convert byte to struct
        /// </summary>
        /// <param name="tempByt"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static object TypeConversion(byte[] tempByt, Type type)
        {
            // Each branch reads from index 0 in host byte order, so callers flip numeric bytes
            // before calling. A too-short array makes BitConverter throw.
            if (type == typeof(int))
            {
                return BitConverter.ToInt32(tempByt, 0);
            }

            if (type == typeof(short))
            {
                return BitConverter.ToInt16(tempByt, 0);
            }

            if (type == typeof(float))
            {
                return BitConverter.ToSingle(tempByt, 0);
            }

            if (type == typeof(long))
            {
                return BitConverter.ToInt64(tempByt, 0);
            }

            if (type == typeof(double))
            {
                return BitConverter.ToDouble(tempByt, 0);
            }

            if (type == typeof(string))
            {
                // Strings decode as ASCII, one character per byte.
                return Encoding.ASCII.GetString(tempByt);
            }

            if (type == typeof(char))
            {
                // A char is taken from the first byte alone.
                return (char) tempByt[0];
            }

            if (type == typeof(bool))
            {
                // ToBoolean looks only at byte 0, and any nonzero value is true.
                return BitConverter.ToBoolean(tempByt, 0);
            }

            if (type == typeof(byte))
            {
                return tempByt[0];
            }

            // Enums are read as a 16-bit value from the first two bytes, whatever their underlying
            // size, and returned as a short.
            if (type.BaseType == typeof(Enum))
            {
                return BitConverter.ToInt16(tempByt, 0);
            }

            // Any other type gets its raw bytes back unchanged.
            return tempByt;
        }

        /// <summary>
        /// this method is used to provide a block to byte converter based on the property
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isBse64Encoding"></param>
        /// <param name="isLittleEndian"></param>
        /// <returns></returns>
        public static byte[] ConvertToByteProp(object obj, bool isBse64Encoding = true, bool isLittleEndian = true)
        {
            byte[] buffer = null;

            try
            {
                // Sizes the body from public properties using the private GetTotalSize overload.
                // Two more bytes hold the record length, which counts itself and is flipped like
                // every other number.
                var totalSize = 0 + GetTotalSize(obj, isBse64Encoding, isLittleEndian);

                buffer = new byte[totalSize + 2];
                var offSet = 0;
                //assigning length of the total record and converting to byte stream
                var blen = BitConverter.GetBytes((short)buffer.Length);
                if (isLittleEndian)
                {
                    Array.Reverse(blen);
                }
                Buffer.BlockCopy(blen, 0, buffer, 0, 2);
                offSet = offSet + 2;
                // GetBytes fills the buffer from offset 2 onward and moves offSet forward as it
                // goes. The filled buffer is what this method returns.
                var arrRecord = GetBytes(obj, isLittleEndian, ref buffer, ref offSet);
            }
            catch (Exception ex)
            {
                // A failure, such as a null array property, is logged and turns the result into
                // null.
                GblMethods.WriteLog(GeneralEvents.Reference, null, "BSConverter:" + ex.ToString());
                buffer = null;
            }

            return buffer;
        }

        /// <summary>
        /// this method is used to provide a object type size based on the property attribute value
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isBse64Encoding"></param>
        /// <param name="isLittleEndian"></param>
        /// <returns></returns>
        private static int GetTotalSize(object obj, bool isBse64Encoding, bool isLittleEndian)
        {
            // Adds up the bytes GetBytes will write for each public property, in the same order,
            // recursing into each array element. No count or header is added.
            var properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var totSize = 0;

            foreach (var prop in properties)
            {
                // Enums count as the size of their underlying integer type.
                if (prop.PropertyType.IsEnum)
                {
                    var t = prop.PropertyType.GetEnumUnderlyingType();
                    totSize = totSize + Marshal.SizeOf(t);
                }
                else if (prop.PropertyType.IsArray)
                {
                    // Array properties are enumerated through IList. A null array throws here, and
                    // ConvertToByteProp turns that into a null result.
                    var rec = (IList) prop.GetValue(obj, null);
                    foreach (var r in rec)
                    {
                        totSize += GetTotalSize(r, isBse64Encoding, isLittleEndian);
                    }
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    // A bool counts as one byte here, unlike the 4 bytes it takes in the
                    // field-based writer.
                    totSize = totSize + 1;
                }
                else if (prop.PropertyType != typeof(string))
                {
                    totSize = totSize + Marshal.SizeOf(prop.PropertyType);
                }
                else
                {
                    // Strings take a 2-byte prefix plus one byte per character. A null string
                    // takes 2.
                    totSize += 2;
                    if (prop.GetValue(obj, null) != null)
                    {
                        totSize += ((string)prop.GetValue(obj, null)).Length;
                    }
                }
            }
            return totSize;
        }

        /// <summary>
        /// this method is used to provide a block to byte converter based on the property
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isLittleEndian"></param>
        /// <param name="buffer"></param>
        /// <param name="offSet"></param>
        /// <returns></returns>
        private static byte[] GetBytes(object obj, bool isLittleEndian, ref byte[] buffer, ref int offSet)
        {
            // Writes each public property into the buffer at offSet and moves offSet forward by
            // ref, so nested calls for array elements continue in the same buffer.
            var properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (var prop in properties)
            {
                // recordBufferLen stays 0 for array properties, so the final copy writes nothing
                // for them.
                short recordBufferLen = 0;
                var arrRecord = new byte[0];
                if (prop.PropertyType.IsEnum)
                {
                    var t = prop.PropertyType.GetEnumUnderlyingType();
                    var cnv = prop.GetValue(obj, null);
                    recordBufferLen = (short)Marshal.SizeOf(t);
                    // The enum is converted to its underlying type so that the matching
                    // BitConverter overload is picked. Its bytes are then flipped like any other
                    // number.
                    arrRecord = (byte[])(BitConverter.GetBytes((dynamic)Convert.ChangeType(cnv, t)));
                    if (isLittleEndian)
                    {
                        Array.Reverse(arrRecord);
                    }
                }
                else if (prop.PropertyType == typeof(string))
                {
                    var val = (string) prop.GetValue(obj, null);
                    // Same string layout as the field writer: a 2-byte character count, then ASCII
                    // text. A null string writes a zero count.
                    recordBufferLen = val == null ? (short)0 : (short)val.Length;
                    var blen = BitConverter.GetBytes(recordBufferLen);
                    if (isLittleEndian)
                    {
                        Array.Reverse(blen);
                    }
                    Buffer.BlockCopy(blen, 0, buffer, offSet, 2);
                    offSet = offSet + 2;
                    if (val != null)
                    {
                        arrRecord = Encoding.ASCII.GetBytes(val);
                    }
                }
                else if (prop.PropertyType.IsArray)
                {
                    var rec = (IList) prop.GetValue(obj, null);
                    foreach (var r in rec)
                    {
                        // Each element writes its own properties directly into the buffer. Element
                        // records have no length or count prefix.
                        var tempRec = GetBytes(r, isLittleEndian, ref buffer, ref offSet);
                    }
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    // BitConverter.GetBytes(bool) gives one byte, so the flip below leaves it
                    // unchanged and true is written as 01.
                    recordBufferLen = 1;
                    var cnv = prop.GetValue(obj, null);
                    arrRecord = (byte[])(BitConverter.GetBytes((dynamic)cnv));
                    if (isLittleEndian)
                    {
                        Array.Reverse(arrRecord);
                    }
                }
                else
                {
                    recordBufferLen = (short) Marshal.SizeOf(prop.PropertyType);
                    var cnv = prop.GetValue(obj, null);
                    arrRecord = (byte[])(BitConverter.GetBytes((dynamic)cnv));
                    // The value is trimmed or padded to its marshaled size before the flip.
                    Array.Resize(ref arrRecord, recordBufferLen);

                    if (isLittleEndian)
                    {
                        Array.Reverse(arrRecord);
                    }
                }
                Buffer.BlockCopy(arrRecord, 0, buffer, offSet, recordBufferLen);
                offSet = offSet + recordBufferLen;
            }
            // Returns the same buffer it was given, now filled up to offSet.
            return buffer;
        }

        /// <summary>
        /// this method is used to convert the object to a struct method based on property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bData">coming byte stream</param>
        /// <param name="offSet">offset of the stream</param>
        /// <param name="objType">object type if generic type is not given while calling the method</param>
        /// <param name="recCountLength">record count length, default length is 4 bytes</param>
        /// <param name="recSizeLength">individual record length, default length is 2 bytes</param>
        /// <param name="isFromArray"> checks whether it is inside an array</param>
        /// <param name="isBse64Encoding">as java supports base 64, this value is defaulted as static base64.bigendian</param>
        /// <param name="isLittleEndian">as in the ISS format we receive littleendian, we have default the variable to true</param>
        /// <returns></returns>
        public static T ConvertToStructProp<T>(byte[] bData, ref int offSet, Type objType = null, int recCountLength = 4,
            int recSizeLength = 2, bool isFromArray = false, bool isBse64Encoding = true, bool isLittleEndian = true)
        {
            try
            {
                T objStruct;

                bool isFirst = false;
                // An array target starts with a record count, followed by records that each have a
                // length in front.
                if (typeof(T).IsArray || objType != null && objType.IsArray)
                {
                    if (isFromArray && offSet == 0)
                    {
                        offSet = offSet - recSizeLength;
                    }
                    else
                    {
                        // The count bytes are reversed in place in bData, so BitConverter reads
                        // them as most-significant-first on a little-endian host.
                        Array.Reverse(bData, offSet, recCountLength);
                    }
                    // Caps the count at the bytes remaining after it divided by the per-record
                    // prefix size, as in ConvertToStruct.
                    var recordCount = CheckLength(recCountLength == 4
                        ? BitConverter.ToInt32(bData, offSet)
                        : BitConverter.ToInt16(bData, offSet),
                        (bData.Length - offSet - recCountLength) / Math.Max(recSizeLength, 1));
                    objStruct = (T)Activator.CreateInstance(objType ?? typeof(T), new object[] { recordCount });
                    offSet = offSet + recCountLength;
                    for (var i = 0; i < recordCount; i++)
                    {
                        // Once the offset reaches the end of bData, the remaining elements are
                        // skipped and keep their default.
                        if (offSet != bData.Length)
                        {
                            // Each record's length prefix is reversed in place and stepped over.
                            // Records are decoded straight from bData, not from a copied buffer,
                            // so the nested call's own reads decide how far the offset moves.
                            Array.Reverse(bData, offSet, recSizeLength);
                            var buffLen = recSizeLength != 2
                                ? BitConverter.ToInt16(bData, offSet)
                                : BitConverter.ToInt32(bData, offSet);
                            offSet = offSet + recSizeLength;
                            isFromArray = true;
                            // Elements are decoded with 4-byte count and size fields and with
                            // isFromArray set. At a nonzero offset this means the element's
                            // properties start right at the current offset, with none of the
                            // header skips a top-level call makes.
                            var tempObj = ConvertToStructProp<object>(bData, ref offSet, objStruct.GetType().GetElementType(), 4, 4, true);

                            // An element that decodes to an array replaces the whole result.
                            if (tempObj.GetType().IsArray)
                            {
                                return (T) tempObj;
                            }


                            ((Array)(object)objStruct).SetValue(tempObj, i);
                        }
                    }
                }

                else
                {
                    // A top-level read skips recSizeLength bytes at offset 0, and another
                    // recSizeLength bytes when it is not inside an array. With the default of 2, a
                    // call at offset 0 starts reading properties at offset 4.
                    if (offSet == 0)
                    {
                        offSet = offSet + recSizeLength;
                    }
                    if (isFromArray == false)
                    {
                        offSet = offSet + recSizeLength;
                        // isFirst records that the second skip happened, so the first nested class
                        // property can undo it.
                        isFirst = true;
                    }
                    if (objType == null)
                    {
                        objStruct = (T)Activator.CreateInstance(typeof(T));
                    }
                    else
                    {
                        objStruct = (T)Activator.CreateInstance(objType);
                    }

                    // Includes non-public properties and, below, skips read-only ones. This lines
                    // up with the public walk in GetBytes only when the two sets of properties are
                    // the same.
                    var properties = objStruct.GetType().GetProperties(BindingFlags.Instance |
                                                            BindingFlags.Public |
                                                             BindingFlags.NonPublic);
                    foreach (var prop in properties)
                    {
                        if (prop.CanWrite)
                        {
                            var newOff = 0;

                            if (prop.PropertyType.IsArray)
                            {
                            
                                // Array properties read their count and records from the current
                                // offset, with 4-byte count and size fields.
                                var tempObj = ConvertToStructProp<object[]>(bData, ref offSet, prop.PropertyType, 4, 4, true);
                                prop.SetValue(objStruct, tempObj, null);
                            }
                            else
                            {
                                byte[] tempByt;

                                if (prop.PropertyType == typeof(string))
                                {
                                    int offSetSize = 2;
                                    // A first byte of 255 marks a long string: that byte is
                                    // skipped and a 4-byte length follows; otherwise the length
                                    // takes 2 bytes. For example, FF 00 00 01 00 gives length 256,
                                    // and the text starts 5 bytes after the marker.
                                    if (bData[offSet] == 255)
                                    {
                                        offSetSize = 4;
                                        offSet = offSet + 1;
                                    }

                                    tempByt = new Byte[offSetSize];
                                    Buffer.BlockCopy(bData, offSet, tempByt, 0, offSetSize);
                                    if (isLittleEndian)
                                    {
                                        Array.Reverse(tempByt);
                                    }

                                    offSet = offSet + offSetSize;
                                    if (offSetSize == 2)
                                    {
                                        newOff = (int)BitConverter.ToInt16(tempByt, 0);
                                    }
                                    else
                                    {
                                        newOff = (int)BitConverter.ToInt32(tempByt, 0);
                                    }


                                }
                                else
                                {
                                    if (prop.PropertyType.IsClass)
                                    {
                                        // The first class property steps back over the second
                                        // header skip, once, before its own properties are
                                        // decoded.
                                        if (isFirst)
                                        {
                                            offSet = offSet - recSizeLength;
                                            isFirst = false;
                                        }
                                        // The nested object is read at the shared offset.
                                        // Afterwards isFromArray is cleared, so the nested call
                                        // for each later class property skips recSizeLength (4)
                                        // bytes before reading its properties.
                                        var tempObj = ConvertToStructProp<object>(bData, ref offSet, prop.PropertyType, 4, 4, isFromArray);
                                        prop.SetValue(objStruct, tempObj, null);
                                        isFromArray = false;
                                        continue;
                                    }
                                    else if (prop.PropertyType.IsEnum)
                                    {
                                        // Enum bytes are reversed in place in bData and not again
                                        // below, because an enum type is not primitive.
                                        newOff = (short)Marshal.SizeOf(prop.PropertyType.GetEnumUnderlyingType());
                                        Array.Reverse(bData, offSet, newOff);
                                    }
                                    else
                                    {
                                        newOff = Marshal.SizeOf(prop.PropertyType);
                                    }
                                }

                                // The value or text length is checked against the bytes left
                                // before copying. A string longer than the remaining data throws,
                                // and the call returns default.
                                tempByt = new Byte[CheckLength(newOff, bData.Length - offSet)];
                                Buffer.BlockCopy(bData, offSet, tempByt, 0, newOff);

                                if (isLittleEndian)
                                {
                                    if (prop.PropertyType.IsPrimitive)
                                    {
                                        Array.Reverse(tempByt);
                                    }
                                }
                                prop.SetValue(objStruct, TypeConversion(tempByt, prop.PropertyType), null);
                                offSet = offSet + newOff;
                            }
                        }
                    }
                }
                return objStruct;
            }
            catch (Exception ex)
            {
                GblMethods.WriteLog(GeneralEvents.Reference, null, "BSConverter:" + ex.ToString());
                return default(T);
            }
            finally
            {
                isFromArray = false;
            }
        }


        /// <summary>
        /// this method is used to convert the object to a struct method based on property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bData">coming byte stream</param>
        /// <param name="offSet">offset of the stream</param>
        /// <param name="objType">object type if generic type is not given while calling the method</param>
        /// <param name="recCountLength">record count length, default length is 4 bytes</param>
        /// <param name="recSizeLength">individual record length, default length is 4 bytes</param>
        /// <param name="isFromArray"> checks whether it is inside an array</param>
        /// <param name="isBse64Encoding">as java supports base 64, this value is defaulted as static base64.bigendian</param>
        /// <param name="isLittleEndian">as in the ISS format we receive littleendian, we have default the variable to true</param>
         /// <param name="isInnerRecordSameLength">all record has same record length</param>
        /// <returns></returns>
        public static T ConvertToStructPropNew<T>(byte[] bData, ref int offSet, Type objType = null, int recCountLength = 4,
           int recSizeLength = 4, bool isFromArray = false, bool isBse64Encoding = true, bool isLittleEndian = true, bool isInnerRecordSameLength = false)
        {
            try
            {
                T objStruct;

                bool isFirst = false;
                // Follows ConvertToStructProp step by step. It differs in its default 4-byte
                // recSizeLength and in how isInnerRecordSameLength picks the size fields for
                // nested reads.
                if (typeof(T).IsArray || objType != null && objType.IsArray)
                {
                    if (isFromArray && offSet == 0)
                    {
                        offSet = offSet - recSizeLength;
                    }
                    else
                    {
                        // The count is reversed in place in bData, as in the other readers.
                        Array.Reverse(bData, offSet, recCountLength);
                    }
                    // The count is capped by the remaining bytes divided by the per-record prefix
                    // size; a larger or negative count throws and the call returns default.
                    var recordCount = CheckLength(recCountLength == 4
                        ? BitConverter.ToInt32(bData, offSet)
                        : BitConverter.ToInt16(bData, offSet),
                        (bData.Length - offSet - recCountLength) / Math.Max(recSizeLength, 1));
                    objStruct = (T)Activator.CreateInstance(objType ?? typeof(T), new object[] { recordCount });
                    offSet = offSet + recCountLength;
                    for (var i = 0; i < recordCount; i++)
                    {
                        if (offSet != bData.Length)
                        {
                            // The record length is flipped in place and stepped over. The element
                            // itself is decoded straight from bData at the new offset.
                            Array.Reverse(bData, offSet, recSizeLength);
                            var buffLen = recSizeLength != 2
                                ? BitConverter.ToInt16(bData, offSet)
                                : BitConverter.ToInt32(bData, offSet);
                            offSet = offSet + recSizeLength;
                            isFromArray = true;
                            // With isInnerRecordSameLength, nested elements keep the caller's
                            // recSizeLength. Otherwise they use 2, so a 4-byte outer layout can
                            // hold 2-byte inner headers.
                            var tempObj = ConvertToStructPropNew<object>(bData, ref offSet, objStruct.GetType().GetElementType(), 4,
                                isInnerRecordSameLength ? recSizeLength : 2, true, isInnerRecordSameLength: isInnerRecordSameLength);

                            if (tempObj.GetType().IsArray)
                            {
                                return (T)tempObj;
                            }


                            ((Array)(object)objStruct).SetValue(tempObj, i);
                        }
                    }
                }

                else
                {
                    // With the default recSizeLength of 4, a top-level call at offset 0 skips 8
                    // bytes before the first property.
                    if (offSet == 0)
                    {
                        offSet = offSet + recSizeLength;
                    }
                    if (isFromArray == false)
                    {
                        offSet = offSet + recSizeLength;
                        isFirst = true;
                    }
                    if (objType == null)
                    {
                        objStruct = (T)Activator.CreateInstance(typeof(T));
                    }
                    else
                    {
                        objStruct = (T)Activator.CreateInstance(objType);
                    }

                    var properties = objStruct.GetType().GetProperties(BindingFlags.Instance |
                                                            BindingFlags.Public |
                                                             BindingFlags.NonPublic);
                    foreach (var prop in properties)
                    {
                        if (prop.CanWrite)
                        {
                            var newOff = 0;

                            if (prop.PropertyType.IsArray)
                            {

                                // Array properties follow the same recSizeLength choice as the
                                // array elements above.
                                var tempObj = ConvertToStructPropNew<object[]>(bData, ref offSet, prop.PropertyType, 4,
                                    isInnerRecordSameLength ? recSizeLength : 2, true, isInnerRecordSameLength: isInnerRecordSameLength);
                                prop.SetValue(objStruct, tempObj, null);
                            }
                            else
                            {
                                byte[] tempByt;

                                if (prop.PropertyType == typeof(string))
                                {
                                    int offSetSize = 2;
                                    // Strings use the same 255 marker for a 4-byte length as in
                                    // ConvertToStructProp.
                                    if (bData[offSet] == 255)
                                    {
                                        offSetSize = 4;
                                        offSet = offSet + 1;
                                    }

                                    tempByt = new Byte[offSetSize];
                                    Buffer.BlockCopy(bData, offSet, tempByt, 0, offSetSize);
                                    if (isLittleEndian)
                                    {
                                        Array.Reverse(tempByt);
                                    }

                                    offSet = offSet + offSetSize;
                                    if (offSetSize == 2)
                                    {
                                        newOff = (int)BitConverter.ToInt16(tempByt, 0);
                                    }
                                    else
                                    {
                                        newOff = (int)BitConverter.ToInt32(tempByt, 0);
                                    }


                                }
                                else
                                {
                                    if (prop.PropertyType.IsClass)
                                    {
                                        if (isFirst)
                                        {
                                            // Undoes the second header skip once, for the first
                                            // class property only.
                                            offSet = offSet - recSizeLength;
                                            isFirst = false;
                                        }
                                        // Nested class properties always decode with 2-byte size
                                        // fields and with isInnerRecordSameLength off, whatever
                                        // this call was given.
                                        var tempObj = ConvertToStructPropNew<object>(bData, ref offSet, prop.PropertyType, 4, 2, isFromArray, isInnerRecordSameLength: false);
                                        prop.SetValue(objStruct, tempObj, null);
                                        isFromArray = false;
                                        continue;
                                    }
                                    else if (prop.PropertyType.IsEnum)
                                    {
                                        newOff = (short)Marshal.SizeOf(prop.PropertyType.GetEnumUnderlyingType());
                                        // Enum bytes are reversed in place and not flipped again
                                        // below.
                                        Array.Reverse(bData, offSet, newOff);
                                    }
                                    else
                                    {
                                        newOff = Marshal.SizeOf(prop.PropertyType);
                                    }
                                }

                                // The length is checked against the remaining bytes before the
                                // copy.
                                tempByt = new Byte[CheckLength(newOff, bData.Length - offSet)];
                                Buffer.BlockCopy(bData, offSet, tempByt, 0, newOff);

                                if (isLittleEndian)
                                {
                                    if (prop.PropertyType.IsPrimitive)
                                    {
                                        Array.Reverse(tempByt);
                                    }
                                }
                                prop.SetValue(objStruct, TypeConversion(tempByt, prop.PropertyType), null);
                                offSet = offSet + newOff;
                            }
                        }
                    }
                }
                return objStruct;
            }
            catch (Exception ex)
            {
                GblMethods.WriteLog(GeneralEvents.Reference, null, "BSConverter:" + ex.ToString());
                return default(T);
            }
            finally
            {
                isFromArray = false;
            }
        }

        /// <summary>
        /// this method is used to convert the object to a struct method based on property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bData">coming byte stream</param>
        /// <param name="offSet">offset of the stream</param>
        /// <param name="objType">object type if generic type is not given while calling the method</param>
        /// <param name="isOldStructLen">old records are not written to cap for length so we have used this paramater</param>
        /// <param name="recCountLength">record count length, default length is 4 bytes</param>
        /// <param name="recSizeLength">individual record length, default length is 2 bytes</param>
        /// <param name="isBse64Encoding">as java supports base 64, this value is defaulted as static base64.bigendian</param>
        /// <param name="isLittleEndian">as in the ISS format we receive littleendian, we have default the variable to true</param>
        /// <param name="isSkipProp">checks whether property SkipPopertyAttribute is used or not </param>
        /// <returns></returns>
        public static T ConvertToStructPropWS<T>(byte[] bData, ref int offSet, Type objType = null, bool isOldStructLen = false,
      int recCountLength = 4, int recSizeLength = 2, bool isBse64Encoding = true, bool isLittleEndian = true, bool isSkipProp = false)
        {
            try
            {
                if (typeof(T).IsArray || objType != null && objType.IsArray)
                {
                    // Same count handling as ConvertToStruct: the count is reversed in place, then
                    // capped by how many record prefixes the remaining bytes could hold.
                    Array.Reverse(bData, offSet, recCountLength);
                    var recordCount = CheckLength(recCountLength == 4
                        ? BitConverter.ToInt32(bData, offSet)
                        : BitConverter.ToInt16(bData, offSet),
                        (bData.Length - offSet - recCountLength) / Math.Max(recSizeLength, 1));
                    var objStruct = (T)Activator.CreateInstance(objType ?? typeof(T), new object[] { recordCount });
                    offSet = offSet + recCountLength;
                    for (var i = 0; i < recordCount; i++)
                    {
                        Array.Reverse(bData, offSet, recSizeLength);
                        var buffLen = recSizeLength == 2
                            ? BitConverter.ToInt16(bData, offSet)
                            : BitConverter.ToInt32(bData, offSet);
                        offSet = offSet + recSizeLength;
                        // Each record is copied into its own buffer after its length is checked,
                        // so the nested call decodes it from offset 0 and cannot read into the
                        // next record.
                        var tempByt = new byte[CheckLength(buffLen, bData.Length - offSet)];
                        var tempOffSet = 0;
                        Buffer.BlockCopy(bData, offSet, tempByt, 0, tempByt.Length);
                        
                        // isOldStructLen switches nested calls to 2-byte count and size fields.
                        // isSkipProp is passed down so that every level filters properties the
                        // same way.
                        var tempObj = ConvertToStructPropWS<object>(tempByt, ref tempOffSet,
                            objStruct.GetType().GetElementType(), isOldStructLen,
                            isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength, isSkipProp: isSkipProp);

                        offSet = offSet + tempOffSet;

                        if (tempObj.GetType().IsArray)
                        {
                            // An element that decodes to an array is returned as the whole result.
                            return (T) tempObj;
                        }

                        ((Array) (object) objStruct).SetValue(tempObj, i);
                    }
                    return objStruct;
                }
                else
                {
                    T objStruct;

                    if (objType == null)
                    {
                        objStruct = (T)Activator.CreateInstance(typeof(T));
                    }
                    else
                    {
                        objStruct = (T)Activator.CreateInstance(objType);
                    }

                    // Only writable properties, public or not, take part.
                    var properties1 = objStruct.GetType().GetProperties(BindingFlags.Instance |
                                                BindingFlags.Public |
                                                BindingFlags.NonPublic).Where(q => q.CanWrite).ToArray();

                    // With isSkipProp, properties that carry SkipPropertyAttribute are left out of
                    // the byte layout and keep their default values.
                    var properties = (isSkipProp) ?
                        properties1.Where(q => (q.GetCustomAttributes(typeof(SkipPropertyAttribute), true).Length == 0)).ToArray()
                        : properties1;

                    foreach (var prop in properties)
                    {
                        // Decoding stops when the data runs out; the remaining properties keep
                        // their defaults.
                        if (bData.Length == offSet)
                        {
                            return objStruct;
                        }

                        var newOff = 0;

                        if (prop.PropertyType.IsArray)
                        {
                            var tempObj
                                = ConvertToStructPropWS<object[]>(bData, ref offSet, prop.PropertyType, isOldStructLen,
                                    isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength, isSkipProp: isSkipProp);
                            prop.SetValue(objStruct, tempObj);
                        }
                        else
                        {
                            byte[] tempByt;

                            // Strings use a 2-byte length only; this reader has no 255 marker.
                            if (prop.PropertyType == typeof(string))
                            {
                                tempByt = new Byte[2];
                                Buffer.BlockCopy(bData, offSet, tempByt, 0, 2);
                                if (isLittleEndian)
                                {
                                    Array.Reverse(tempByt);
                                }
                                offSet = offSet + 2;
                                newOff = (int)BitConverter.ToInt16(tempByt, 0);
                            }
                            else if (prop.PropertyType.IsClass)
                            {
                                // Unlike ConvertToStruct, no bytes are skipped before a nested
                                // class, so its properties are read straight from the current
                                // offset.
                                var tempObj = ConvertToStructPropWS<object>(bData, ref offSet, prop.PropertyType, isOldStructLen,
                                    isOldStructLen ? 2 : recCountLength, isOldStructLen ? 2 : recSizeLength, isSkipProp: isSkipProp);
                                prop.SetValue(objStruct, tempObj);
                                continue;
                            }
                            else if (prop.PropertyType.IsEnum)
                            {
                                newOff = (short) Marshal.SizeOf(prop.PropertyType.GetEnumUnderlyingType());
                                // Enum bytes are reversed in place and not flipped again below,
                                // because an enum type is not primitive.
                                Array.Reverse(bData, offSet, newOff);
                            }
                            else
                            {
                                newOff = Marshal.SizeOf(prop.PropertyType);
                            }
                            tempByt = new Byte[newOff];
                            Buffer.BlockCopy(bData, offSet, tempByt, 0, newOff);

                            if (isLittleEndian)
                            {
                                if (prop.PropertyType.IsPrimitive)
                                {
                                    Array.Reverse(tempByt);
                                }
                            }
                            // Values go through the same TypeConversion used by the field reader,
                            // after primitives have been flipped.
                            prop.SetValue(objStruct, TypeConversion(tempByt, prop.PropertyType));
                            offSet = offSet + newOff;
                        }
                    }
                    return objStruct;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged through GlobFTLog rather than GblMethods, and the call
                // returns default(T).
                GlobFTLog.Error(GeneralEvents.Reference, "BSConverter:", ex);
                return default(T);
            }
        }
    }
}
