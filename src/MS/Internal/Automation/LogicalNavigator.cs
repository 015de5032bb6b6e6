/*
 * Maps raw navigation (parent, siblings, first and last child) onto a logical tree where elements
 * whose ExposeAsLogicalElement value is false are skipped and their children take their place.
 * LogicalNavigate takes raw steps chosen from the static _navTable. Each lookup uses the current
 * element's mapping and an Approach that records how the walk got there. The walk ends when an
 * entry yields AsSelf or a step finds nothing. RawNavigate reads the raw relationship properties,
 * GetElementMapping classifies each element, and LogicalFromRawElement checks whether a raw
 * element is visible at all.
 */
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    internal sealed class LogicalNavigator
    {
        /// <summary>
        /// Returns the first logical element reached from el in direction dir, or null. Example
        /// with dir Next: the raw next sibling is taken under AsNext. If that sibling is exposed,
        /// its AsNext entry is Self with AsSelf, so it is returned. If it is hidden, the walk
        /// descends to its first child instead. If it has no children, the walk moves past it under
        /// AsCNext.
        /// </summary>
        internal static RawElementServerWrapper LogicalNavigate(RawElementServerWrapper el, LogicalNavigator.Direction dir)
        {
            RawElementServerWrapper result = el;

            // Keeps the read permission from being asserted more than once in this frame, since a
            // second Assert in the same frame raises a SecurityException.
            bool gotPermission = false;


            // The first five Direction values share their numbers with GetParent through GetLast,
            // so the cast turns the request into the starting column of the table.
            Approach nextWave = (Approach)dir;

            for (;;)
            {
                // Checked only until the first remote element is met; the assertion then stays in
                // force for the rest of this call and covers later remote property reads.
                if(!gotPermission && Misc.IsRemoteObject(result))
                {
                    Misc.GetClientRemoteCallPermission(AutomationPermissionFlag.Read).Assert();
                    gotPermission = true;
                }

                LogicalMapping mapping = LogicalNavigator.GetElementMapping(result);
                // The column is never AsSelf, which has no column, because the loop returns as
                // soon as the approach becomes AsSelf.
                LogicalNavigator.NavEnt entry = _navTable[(int)mapping, (int)nextWave];
                // A Default cell defers to the Expose row's cell for the same approach.
                if (entry.UseDefault)
                {
                    entry = _navTable[(int)LogicalMapping.Expose, (int)nextWave];
                }

                // The primary step: which raw relative to move to, and the approach under which
                // that relative is judged on the next pass.
                LogicalNavigator.Direction nextDir = entry.relative1;
                nextWave = entry.approach1;

                RawElementServerWrapper next = RawNavigate(result, nextDir);

                // The fallback is tried only when the primary relative is missing. For example,
                // with no raw next sibling under GetNext, the walk climbs to the parent under
                // AsCNext. An exposed parent's AsCNext entry is Null, which ends the walk with
                // null.
                if (next == null && entry.HasAlternative)
                {
                    // when the path to the "next" takes us to a place that cannot participate
                    // in the secondary wave, we try yet a different route.
                    nextDir = entry.relative2;
                    nextWave = entry.approach2;

                    next = RawNavigate(result, nextDir);
                }

                // A missing relative ends the walk with null whatever the approach; an AsSelf
                // approach makes the element just reached the answer.
                if (next == null || nextWave == Approach.AsSelf)
                {
                    return next;
                }

                // Otherwise the element reached becomes the current one and is judged on the next
                // pass under nextWave.
                result = next;
            }
        }

        /// <summary>
        /// Returns el if it is visible in the logical tree, otherwise null. It is rejected if its
        /// own mapping hides it, or if any raw ancestor up to the top has a mapping that hides its
        /// children.
        /// </summary>
        internal static RawElementServerWrapper LogicalFromRawElement(RawElementServerWrapper el)
        {
            LogicalMapping mapping = GetElementMapping(el);
            if (mapping == LogicalMapping.HideSelf || mapping == LogicalMapping.HideSelfAndChildren)
            {
                return null;
            }
            // The climb ends when RawParent yields no wrapper.
            for (RawElementServerWrapper parent = RawNavigate(el, LogicalNavigator.Direction.Parent); parent != null; parent = RawNavigate(parent, LogicalNavigator.Direction.Parent))
            {
                mapping = GetElementMapping(parent);
                if (mapping == LogicalMapping.HideChildren || mapping == LogicalMapping.HideSelfAndChildren)
                {
                    return null;
                }
            }

            return el;
        }

        private LogicalNavigator()
        {
        }

        /// <summary>
        /// Reads one raw relationship of el through the RawElement properties. Self returns el
        /// itself, while Null and the table-only values Unused and Default give null.
        /// </summary>
        private static RawElementServerWrapper RawNavigate(RawElementServerWrapper el, LogicalNavigator.Direction dir)
        {
            object o = null;

            switch (dir)
            {
            case LogicalNavigator.Direction.Parent:
                o = el.GetPropertyValue(RawElement.RawParentProperty);
                break;
            case LogicalNavigator.Direction.Next:
                o = el.GetPropertyValue(RawElement.RawNextSiblingProperty);
                break;
            case LogicalNavigator.Direction.Prev:
                o = el.GetPropertyValue(RawElement.RawPreviousSiblingProperty);
                break;
            case LogicalNavigator.Direction.First:
                o = el.GetPropertyValue(RawElement.RawFirstChildProperty);
                break;
            case LogicalNavigator.Direction.Last:
                o = el.GetPropertyValue(RawElement.RawLastChildProperty);
                break;
            case LogicalNavigator.Direction.Self:
                o = el;
                break;
            case LogicalNavigator.Direction.Null:
                o = null;
                break;
            default:
                o = null;
                break;
            }


            // Any value that is not a RawElementServerWrapper becomes null, which LogicalNavigate
            // treats as a missing relative.
            return o as RawElementServerWrapper;
        }


        private static LogicalMapping GetElementMapping(RawElementServerWrapper node)
        {
            object obj = node.GetPropertyValue(RawElement.ExposeAsLogicalElementProperty);
            
            // Only a boxed boolean false hides the element; true, null or a value of another type
            // leaves it exposed.
            if (obj is bool && (bool) obj == false)
            {
                return LogicalMapping.HideSelf;
            }

            return LogicalMapping.Expose;

        } // GetElementMapping


        /// <summary>
        /// Column keys of _navTable, in column order. The Get values start a walk. The other values
        /// describe how the walk arrived at an element, and the cell for that value decides whether
        /// the element is the answer or where to move next. AsSelf has no column and ends the walk.
        /// </summary>
        enum Approach
        {
            GetParent,
            GetNext,
            GetPrev,
            GetFirst,
            GetLast,
            AsParent,
            AsNext,
            AsPrev,
            AsFirst,
            AsLast,
            AsCNext,
            AsCPrev,
            AsSelf            
        };

        /// <summary>
        /// One table cell: a primary step (relative1, approach1) and an optional fallback step
        /// (relative2, approach2), used only when the primary relative is missing.
        /// </summary>
        struct NavEnt
        {
            internal NavEnt(LogicalNavigator.Direction relative1, Approach approach1)
            {
                this.relative1 = relative1;
                this.approach1 = approach1;
                this.relative2 = LogicalNavigator.Direction.Unused;
                this.approach2 = Approach.AsSelf;
            } //ctor

            internal NavEnt(LogicalNavigator.Direction relative1, Approach approach1, LogicalNavigator.Direction relative2, Approach approach2)
            {
                this.relative1 = relative1;
                this.approach1 = approach1;
                this.relative2 = relative2;
                this.approach2 = approach2;
            } //ctor

            /// <summary>
            /// A one-step cell that ends the walk with whatever relative1 yields: Self returns the
            /// current element and Null returns null.
            /// </summary>
            internal NavEnt(LogicalNavigator.Direction relative1)
            {
                this.relative1 = relative1;
                this.approach1 = Approach.AsSelf;
                this.relative2 = LogicalNavigator.Direction.Unused;
                this.approach2 = Approach.AsSelf;
            } //ctor

            /// <summary>
            /// Marks a cell that defers to the Expose row.
            /// </summary>
            internal bool UseDefault { get { return (relative1 == LogicalNavigator.Direction.Default); } }
            /// <summary>
            /// Unused in relative2 means the cell has no fallback.
            /// </summary>
            internal bool HasAlternative { get { return (relative2 != LogicalNavigator.Direction.Unused); } }

            internal LogicalNavigator.Direction relative1;
            internal Approach approach1;
            internal LogicalNavigator.Direction relative2;
            internal Approach approach2;
        }

        public enum Direction
        {
            Parent,
            Next,
            Prev,
            First,
            Last,
            Self,
            Null,
            // pseudo-values for table initialization only
            Unused,
            Default
        }

        /// <summary>
        /// Builds the table with rows indexed by (int)LogicalMapping and twelve columns in Approach
        /// order, from GetParent to AsCPrev.
        /// </summary>
        static LogicalNavigator()
        {
            // In the expose row, an element reached under AsParent through AsLast is returned as
            // is, while AsCNext and AsCPrev end with null. In the HideSelf row, an element reached
            // under AsNext leads to its first child. If it has none, it leads to its own next
            // sibling under AsCNext, so its children stand in its place.
            LogicalNavigator._navTable = new LogicalNavigator.NavEnt[5, 12]
            {
                {
                    new LogicalNavigator.NavEnt(Direction.Parent, Approach.AsParent),
                    new LogicalNavigator.NavEnt(Direction.Next, Approach.AsNext, Direction.Parent, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Prev, Approach.AsPrev, Direction.Parent, Approach.AsCPrev),
                    new LogicalNavigator.NavEnt(Direction.First, Approach.AsFirst),
                    new LogicalNavigator.NavEnt(Direction.Last, Approach.AsLast),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Null)
                }, // expose
                {
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Parent, Approach.AsParent),
                    new LogicalNavigator.NavEnt(Direction.First, Approach.AsNext, Direction.Self, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Last, Approach.AsPrev, Direction.Self, Approach.AsCPrev),
                    new LogicalNavigator.NavEnt(Direction.First, Approach.AsFirst, Direction.Self, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Last, Approach.AsLast, Direction.Self, Approach.AsCPrev),
                    new LogicalNavigator.NavEnt(Direction.Next, Approach.AsNext, Direction.Parent, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Prev, Approach.AsPrev, Direction.Parent, Approach.AsCPrev)
                }, // HideSelf
                {
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default)
                },
                {
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Self, Approach.GetNext),
                    new LogicalNavigator.NavEnt(Direction.Self, Approach.GetPrev),
                    new LogicalNavigator.NavEnt(Direction.Self, Approach.GetNext),
                    new LogicalNavigator.NavEnt(Direction.Self, Approach.GetPrev),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Default)
                },
                {
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.First, Approach.AsNext, Direction.Self, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Default),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Null),
                    new LogicalNavigator.NavEnt(Direction.Parent, Approach.AsParent),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Last, Approach.AsPrev, Direction.Self, Approach.AsSelf),
                    new LogicalNavigator.NavEnt(Direction.Self),
                    new LogicalNavigator.NavEnt(Direction.Last, Approach.AsPrev, Direction.Self, Approach.AsSelf),
                    new LogicalNavigator.NavEnt(Direction.Next, Approach.AsNext, Direction.Parent, Approach.AsCNext),
                    new LogicalNavigator.NavEnt(Direction.Self)
                }
            }; // _navTable
        }

        /// <summary>
        /// Filled once by the static constructor and read by LogicalNavigate as [mapping,
        /// approach].
        /// </summary>
        private static LogicalNavigator.NavEnt[,] _navTable;        
    } // class LogicalNavigator
} // namespace
