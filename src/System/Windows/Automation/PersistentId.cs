/*
 * Records the path from the root to a logical element as a root-first list of IdRecords, each
 * holding the strings needed to pick one child out of its siblings. ToString writes "PID", the
 * version, a colon, and then each record followed by a colon; inside a record, fields start with a
 * letter, carry UTF-8 bytes as hex, and are separated by commas. GetPersistentId(string) parses
 * that text back and checks its version. GetMatchingLogicalElements first checks that the start
 * element lies on the recorded path, then searches depth first below it for elements matching the
 * remaining records.
 */
using System;
using System.Collections;
using System.Text;

namespace System.Windows.Automation {

    // PersistentId is a recursive data structure that provides a way to define the path
    // between a root object and a child.  It provides a means to find the LogicalElement
    // quickly, rather than traversing the tree.  There are serialize and deserialize
    // functions to convert between persistent forms and live forms.
    // ---------------------------------------------------------------------------------
    // To serialize:
    //  Construct a new PersistentId with the GetPersistentId() method on an existing
    //  LogicalElement.  Then, use the ToString() method to create an ASCII string.
    // ---------------------------------------------------------------------------------
    // To deserialize:
    //  From a serialized ASCII string, construct a new PersistentID with the
    //  GetPersistentId( string ) static method.  Then use the GetMatchingLogicalElement()
    //  or GetMatchingLogicalElements() methods, passing in a logical element to be used as the
    //  search base (null means the root element).
    //
    //  Example:
    //    PersistentId tmp = PersistentId.GetPersistentId( SomeString );
    //    LogicalElement more = tmp.GetMatchingLogicalElement( null );
    internal sealed class PersistentId {
        /// <summary>
        /// Only the two GetPersistentId factories create instances; a new instance starts at the
        /// current version 1.0 with no records.
        /// </summary>
        private PersistentId() {
            _major = _majorVersion;
            _minor = _minorVersion;
            _records = new ArrayList(8);
        }

        /// <summary>
        /// Returns false as soon as any record holds a name; an id with no records counts as safe.
        /// </summary>
        public bool IsLocalizationSafe() {
            foreach (IdRecord ir in _records) {
                if (!ir.IsLocalizationSafe())
                    return false;
            }

            return true;
        }

        // Remove information that depends on localization
        public void MakeLocalizationSafe() {
            // After this, ToString writes no N fields and Matches stops comparing names, so a
            // lookup may then find several siblings where it found one before.
            foreach (IdRecord ir in _records) {
                ir.MakeLocalizationSafe();
            }
        }

        /// <summary>
        /// Version written by ToString for ids built from elements; the string parser accepts only
        /// the combination listed in its knownVersions table.
        /// </summary>
        private static readonly int _majorVersion = 1;
        private static readonly int _minorVersion = 0;

        private int _major;
        private int _minor;

        // ArrayList of IdRecords
        private ArrayList _records;
        private static readonly string _headerString = "PID";
        private static readonly char _recordSeperator = ':';

        // Write this object out as a string
        public override string ToString() {
            // With two records the output is "PID1.0:r1:r2:", where every record ends with the
            // separator, including the last one; an id with no records gives "PID1.0:".
            StringBuilder sb = new StringBuilder(120);
            sb.AppendFormat("{0}{1}.{2}{3}", _headerString, _major, _minor, _recordSeperator);
            foreach (IdRecord ir in _records) {
                sb.AppendFormat("{0}{1}", ir.ToString(), _recordSeperator);
            }
            return sb.ToString();
        }

        // Construct a PersistentId from a string representation
        internal static PersistentId GetPersistentId(string idString) {

            PersistentId result = new PersistentId();

            string idstr = idString;
            if (!idstr.StartsWith(_headerString)) {
                throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, 0), "idString");
            }
            // After the header is cut off, "PID1.0:..." becomes "1.0:...", and the dot must come
            // before the first colon.
            idstr = idstr.Substring(_headerString.Length);
            int firstDot = idstr.IndexOf(".");
            int firstSeperator = idstr.IndexOf(_recordSeperator);
            if (firstDot == -1 || firstSeperator == -1 || firstSeperator < firstDot) {
                throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, _headerString.Length), "idString");
            }

            if (!Int32.TryParse(idstr.Substring(0, firstDot), out result._major)) {
                throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, _headerString.Length), "idString");
            }

            // For "1.0:", firstDot is 1 and firstSeperator is 3, so the minor is read from the
            // single character at index 2.
            if (!Int32.TryParse(idstr.Substring(firstDot + 1, firstSeperator - firstDot-1), out result._minor)) {
                throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, _headerString.Length + firstDot), "idString");
            }

            // A version is keyed as major*10000+minor, so 1.0 gives 10000 and matches the only
            // entry, while 2.0 gives 20000 and is rejected.
            int[] knownVersions = {10000 };
            int i;
            for (i = 0; i < knownVersions.Length; i++) {
                if (result._major * 10000 + result._minor == knownVersions[i])
                    break;
            }

            if (i >= knownVersions.Length)
                throw new ArgumentException(SR.Get(SRID.PersistentIdBadVersion, result._major, result._minor), "idString");

            idstr = idstr.Substring(firstSeperator + 1);

            // "PID1.0:" yields an id with no records, which matches the start element itself when
            // the search begins at the root.
            if (idstr.Length == 0) {
                // empty result
                return result;
            }
            if (!idstr.EndsWith(_recordSeperator.ToString())) {
                throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, idString.Length), "idString");
            }
            // The trailing separator is dropped so Split does not produce a final empty field. An
            // empty field in the middle, as in "::", still becomes a record whose fields are all
            // null, and that record matches any element.
            idstr = idstr.Substring(0, (idstr.Length - 1));
            string[] fields = idstr.Split(_recordSeperator);
            // Advanced by each field's length plus one for its separator and passed to the record
            // parser, which uses it for the positions in its error messages.
            int characterPos = firstSeperator + 1;
            foreach (string field in fields) {
                result._records.Add( IdRecord.BuildIdRecord(field, result._major, result._minor, characterPos));
                characterPos += field.Length + 1;
            }
            return result;
        }

        // Construct a PersistentId from a LogicalElement
        internal static PersistentId GetPersistentId(LogicalElement le) {

            // first, make a list of the parent chain
            LogicalElement le0 = le;
            // Walks up through Parent until RootElement, inserting at the front so the finished
            // list runs from the root's child down to le. Each record is built against its parent
            // so it can be checked for uniqueness among siblings, and if le is the root the list
            // stays empty.
            LogicalElement le1 = le0.Parent;
            LogicalElement root = LogicalElement.RootElement;
            PersistentId ret = new PersistentId();
            while (le0 != root) {
                ret._records.Insert(0, IdRecord.BuildIdRecord(le0, le1));
                le0 = le1;
                le1 = le0.Parent;
            }
            return ret;
        }

        // Return a logical element that matches this one.  There must be exactly one.
        // If the operation cannot be carried out, throws ElementNotFound or MultipleElementsFound
        internal LogicalElement GetMatchingLogicalElement(LogicalElement start) {
            // Asking for at most two results is enough to tell one match from several without
            // searching the whole tree.
            LogicalElement[] results = GetMatchingLogicalElements(start, 2);
            if (results.Length == 0) {
                throw new ElementNotFoundException();
            }
            else if (results.Length > 1) {
                throw new MultipleElementsFoundException();
            }
            else {
                return results[0];
            }
        }

        // Return all matching LogicalElements, up to the limit count.  If count is 0, then
        // there is no limit.
        internal LogicalElement[] GetMatchingLogicalElements(LogicalElement start, int count) {
            // Collects the chain from start up to, but not including, the root, stored root-first;
            // a null or root start leaves the list empty.
            ArrayList path = new ArrayList(5);
            LogicalElement root = LogicalElement.RootElement;
            if (start == null)
                start = root;
            for (LogicalElement e = start; e != root; e = e.Parent) {
                path.Insert(0, e);
            }
            // Each element on the start chain must match the record at the same depth. For
            // example, a start two levels deep is checked against records 0 and 1, and the search
            // then continues from record 2; a chain deeper than the record list throws.
            for (int i = 0; i < path.Count; i++) {
                LogicalElement le = path[i] as LogicalElement;
                if (i >= _records.Count) {
                    throw new ArgumentException(SR.Get(SRID.StartNotInPath));
                }
                IdRecord ir = _records[i] as IdRecord;
                if (!ir.Matches(le)) {
                    throw new ArgumentException(SR.Get(SRID.StartNotInPath));
                }
            }
            ArrayList results = new ArrayList(count>0?count:16);
            RecursiveTraverser(start, results, count, path.Count, 0);
            // The result array is created with the runtime type of start, and the cast to
            // LogicalElement[] relies on array covariance.
            return (LogicalElement[])results.ToArray(start.GetType());
        }

        // Traverses the tree of LogicalElements
        // start - starting node
        // accum - where to store results
        // count - count of results
        // startDepth - Number of initial IdRecords that are already known to be matched
        // depth - records the current depth, in additional to the startDepth
        private void RecursiveTraverser(LogicalElement start, ArrayList accum, int count, int startDepth, int depth) {
            
            // Once every record has been consumed, the current node is itself a result, which
            // covers a start element that is already at full depth.
            if (depth+startDepth == _records.Count) {
                accum.Add(start);
                return;
            }

            // Recurses into each child that matches the next record. After each child the limit is
            // checked, so reaching count returns here and then from each caller's loop as the
            // stack unwinds; a count of 0 never stops the search early.
            LogicalElement child = start.FirstChild;
            IdRecord ir = _records[startDepth+depth] as IdRecord;
            for ( ;child != null; child = child.NextSibling) {
                if (ir.Matches(child)) {
                    RecursiveTraverser(child, accum, count, startDepth, depth + 1);
                }

                if (count > 0 && accum.Count >= count) {
                    return;
                }
            }
        }

        /// <summary>
        /// One step of the path; in Matches a null field places no constraint, so the more fields
        /// are set, the fewer siblings match.
        /// </summary>
        private class IdRecord {
            private static readonly char _itemSeperator = ',';
            private string _className;
            private string _persistentID;
            private string _moduleName;
            private string _XamlModule;
            private string _XamlUID;
            private string _name;
            private int _major;
            private int _minor;

            private IdRecord() {
                _major = _majorVersion;
                _minor = _minorVersion;
                _className = null;
                _persistentID = null;
                _moduleName = null;
                _XamlModule = null;
                _XamlUID = null;
                _name = null;
            }

            // InsufficientInformationException is thrown when the ID cannot be distinguished
            // from all of its peers.
            public static IdRecord BuildIdRecord(LogicalElement le, LogicalElement parent) {
                // A top-level element gets a module name from GetModuleName, which returns ""
                // rather than null when it cannot find one. So top-level records always skip the
                // name step below, and only deeper records ever get a name.
                IdRecord ir = new IdRecord();
                // Try to identify the module name.  This requires that the parent is the RootElement
                if (parent == LogicalElement.RootElement) {
                    ir._moduleName = GetModuleName(le);
                }
                // class name is usually OK
                ir._className = GetClassName(le);
                ir._persistentID = GetProperty(le, LogicalElement.PersistentIdProperty);
                // An empty persistent id is stored as null so it is neither compared in Matches
                // nor written by ToString.
                if (ir._persistentID == "")
                    ir._persistentID = null;
                // A name is added only if another sibling already matches on class and persistent
                // id, which keeps the record localization-safe when it is not needed. If the first
                // loop broke early, e is not null, and every sibling is checked again with the
                // name included; any sibling that still matches makes the record ambiguous.
                if (ir._moduleName == null) {
                    // need a name
                    LogicalElement e = parent.FirstChild;
                    for (; e != null; e = e.NextSibling) {
                        if (e != le && ir.Matches(e)) {
                            ir._name = GetProperty(le, LogicalElement.NameProperty);
                            break;
                        }
                    }
                    if (e != null) {
                        // check that the name makes the record unique among its peers
                        e = parent.FirstChild;
                        for (; e != null; e = e.NextSibling) {
                            if (e != le && ir.Matches(e)) {
                                throw new InsufficientInformationException();
                            }
                        }
                    }
                }
                return ir;
            }

            /// <summary>
            /// Only version 1.0 has a parser; any other version throws, even though the caller
            /// already checked it.
            /// </summary>
            public static IdRecord BuildIdRecord(string record, int majorVersion, int minorVersion, int character) {
                IdRecord ir = new IdRecord();
                ir._major = majorVersion;
                ir._minor = minorVersion;
                if (majorVersion == 1 && minorVersion == 0) {
                    return BuildIdRecord_1_0(ir, record, character);
                } else {
                    throw new ArgumentException(SR.Get(SRID.PersistentIdBadVersion, majorVersion, minorVersion), "idString");
                }
            }
            private static IdRecord BuildIdRecord_1_0(IdRecord ir, string record, int character) {
                string localrec = record;
                // Each comma-separated item is identified by its first letter, and a second item
                // with the same letter throws. Empty items, as from ",,", are skipped, but any
                // other unknown item throws. character moves forward by the item's length plus
                // one, so the hex value inside an item is reported at character+1.
                string[] items = localrec.Split(_itemSeperator);
                foreach (string item in items) {
                    if (item.StartsWith("M")) {
                        if (ir._moduleName != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._moduleName = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item.StartsWith("I")) {
                        if (ir._persistentID != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._persistentID = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item.StartsWith("C")) {
                        if (ir._className != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._className = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item.StartsWith("X")) {
                        if (ir._XamlModule != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._XamlModule = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item.StartsWith("U")) {
                        if (ir._XamlUID != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._XamlUID = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item.StartsWith("N")) {
                        if (ir._name != null) {
                            throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                        }
                        ir._name = DeHexify(item.Substring(1), character+1);
                    }
                    else if (item != "") {
                        throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, character), "idString");
                    }
                    character += item.Length + 1;
                }
                return ir;
            }

            public bool IsLocalizationSafe() {
                if (_name != null)
                    return false;
                return true;
            }

            public void MakeLocalizationSafe() {
                _name = null;
            }

            /// <summary>
            /// Fields are written in the fixed order M, I, C, X, U, N, each followed by a comma,
            /// and the last comma is cut off. A class of "Edit" alone gives "C45646974". A field
            /// holding "" is written as its letter alone, and DeHexify turns the empty rest back
            /// into "", so it survives a round trip.
            /// </summary>
            public override string ToString() {
                StringBuilder sb = new StringBuilder(64);
                if (_moduleName != null)
                    sb.AppendFormat("M{0}{1}", Hexify(_moduleName), _itemSeperator);
                if (_persistentID != null)
                    sb.AppendFormat("I{0}{1}", Hexify(_persistentID), _itemSeperator);
                if (_className != null)
                    sb.AppendFormat("C{0}{1}", Hexify(_className), _itemSeperator);
                if (_XamlModule != null)
                    sb.AppendFormat("X{0}{1}", Hexify(_XamlModule), _itemSeperator);
                if (_XamlUID != null)
                    sb.AppendFormat("U{0}{1}", Hexify(_XamlUID), _itemSeperator);
                if (_name != null)
                    sb.AppendFormat("N{0}{1}", Hexify(_name), _itemSeperator);
                string ret = sb.ToString();
                if (ret.Length > 0) {
                    return ret.Substring(0, ret.Length - 1);
                } else {
                    return ret;
                }
            }

            /// <summary>
            /// Each UTF-8 byte becomes two uppercase hex digits, so the output length is twice the
            /// byte count, not twice the character count.
            /// </summary>
            private static string Hexify(string input) {
                UTF8Encoding encoding = new UTF8Encoding();
                StringBuilder sb = new StringBuilder(input.Length*2);
                byte[] bytes = encoding.GetBytes(input);
                foreach (byte b in bytes) {
                    sb.AppendFormat("{0:X2}", b);
                }
                return sb.ToString();
            }

            /// <summary>
            /// A string of odd length throws when the loop reaches its last single character. Each
            /// pair is parsed with AllowHexSpecifier, which accepts either case. A default
            /// UTF8Encoding replaces invalid byte sequences instead of throwing.
            /// </summary>
            private static string DeHexify(string input, int charnum) {
                byte[] bytes = new byte[input.Length / 2];
                UTF8Encoding encoding = new UTF8Encoding();
                for (int i = 0; i < input.Length; i += 2) {
                    if (i + 2 > input.Length) {
                        throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, charnum + input.Length), "idString");
                    }
                    string hexpair = input.Substring(i, 2);

                    if (!byte.TryParse(hexpair, System.Globalization.NumberStyles.AllowHexSpecifier, null, out bytes[i / 2]))
                        throw new ArgumentException(SR.Get(SRID.PersistentIdParseFail, charnum + i), "idString");
                }
                return encoding.GetString(bytes);
            }

            /// <summary>
            /// Every non-null field must equal the element's value exactly. Module and class are
            /// normalized through the same helpers used when building the record, so both sides of
            /// each comparison pass through the same rules.
            /// </summary>
            public bool Matches(LogicalElement le) {
                if (_moduleName != null) {
                    string lemodule = GetModuleName(le);
                    if (lemodule != _moduleName)
                        return false;
                }
                if (_persistentID != null) {
                    string lepid = GetProperty(le, LogicalElement.PersistentIdProperty);
                    if (lepid != _persistentID)
                        return false;
                }
                if (_className != null) {
                    string leclass = GetClassName(le);
                    if (leclass != _className)
                        return false;
                }
                if (_name != null) {
                    string lename = GetProperty(le, LogicalElement.NameProperty);
                    if (lename != _name)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// An unsupported property is returned as "", so callers cannot tell it apart from an
            /// empty value.
            /// </summary>
            private static string GetProperty(LogicalElement logicalElement, AutomationProperty prop) {

                object o = logicalElement.GetPropertyValue(prop);

                if (o == LogicalElement.NotSupported) {
                    return "";
                } else {
                    return o.ToString();
                }
            }

            private static string GetModuleName(LogicalElement logicalElement) {
                // Only a boxed int handle is accepted; any other value, or a null image name from
                // ProxyManager, gives "".
                object o = logicalElement.GetPropertyValue(RawElement.NativeWindowHandleProperty);
                if (o == LogicalElement.NotSupported || !(o is int)) {
                    return "";
                }
                string module = MS.Internal.Automation.ProxyManager.GetImageName(MS.Win32.NativeMethods.HWND.Cast((IntPtr)(int)o));
                if (module == null) {
                    return "";
                }
                return module;
            }

            // Get the class name, as an interpretted string (e.g. 'Afx:*' that includes
            // all MFC class names)
            private static string GetClassName(LogicalElement logicalElement) {
                // Mapping an empty class to null means a record built from such an element places
                // no constraint on class. Because both record building and Matches call this
                // helper, every "Afx:" class compares equal to every other.
                string className = GetProperty(logicalElement, LogicalElement.ClassNameProperty);
                if (className == "")
                    return null;
                if (className.StartsWith("Afx:")) {
                    return "Afx:*";
                }
                return className;
            }
        }
    }


 }
