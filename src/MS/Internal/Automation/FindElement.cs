/*
 * Searches a tree of server-side raw elements depth-first, in process, for the first element whose
 * property values equal every given condition. RecursiveInProcFind tests the element itself with
 * CheckForMatch. It then walks the element's children through first-child and next-sibling
 * properties from either the logical or the raw tree, and hands each child's subtree to that
 * child's FindInProc with the remaining depth. An element that disappears mid-walk with
 * ElementNotAvailableException counts as a non-match or is skipped, so the search does not fail.
 */
namespace MS.Internal.Automation
{
    using System;
    using System.Windows.Automation;
    using System.Security;
    using System.Security.Permissions;

    internal sealed class FindElement
    {
        private FindElement()
        {
        }

        internal static RawElementServerWrapper RecursiveInProcFind(RawElementServerWrapper el,
                                                                    bool useLogical,
                                                                    MatchCondition [] cond,
                                                                    int depth)
        {
            // The element itself is tested before depth is checked, so depth 0 can still match el
            // but searches none of its children.
            if (CheckForMatch(el, cond))
            {
                return el;
            }

            // Too deep already?
            if (depth == 0)
            {
                return null;
            }

            // Decrement for future calls
            if (depth != -1)
            {
                // -1 means no limit and is passed on unchanged. Any other value shrinks by one per
                // level; for example, a call with depth 2 hands 1 to each child's FindInProc.
                depth--;
            }

            // Find first child
            AutomationProperty firstChildProp, nextSiblingProp;
            // The same property pair serves for the first child and every sibling, so the walk
            // never mixes the logical and raw trees.
            if (useLogical)
            {
                firstChildProp = LogicalElement.FirstChildProperty;
                nextSiblingProp = LogicalElement.NextSiblingProperty;
            }
            else
            {
                firstChildProp = RawElement.RawFirstChildProperty;
                nextSiblingProp = RawElement.RawNextSiblingProperty;
            }

            RawElementServerWrapper child;
            try
            {
                child = el.GetPropertyValue(firstChildProp) as RawElementServerWrapper;
            }
            catch (ElementNotAvailableException)
            {
                // We'd f/catch anyway, so return null now.
                return null;
            }

            // asserted limits the remote-call read assert to at most once; an assert lasts for the
            // rest of this method's frame, so it also covers later children.
            bool asserted = false;
            RawElementServerWrapper prevChild = null;

            while (child != null)
            {
                // Find next child before diving deep on this one, so that
                // the sibling chain is known even if this child goes away
                // while we're still enumerating.
                RawElementServerWrapper nextChild;
                try
                {
                    nextChild = child.GetPropertyValue(nextSiblingProp) as RawElementServerWrapper;
                }
                catch (ElementNotAvailableException)
                {
                    // The current child is no longer available.
                    // Retry from the previous child's next sibling.
                    if (prevChild != null)
                    {
                        try
                        {
                            // Only one fallback is allowed: prevChild is cleared below, so if the
                            // child reached this way also fails, the else branch ends the loop.
                            child = prevChild.GetPropertyValue(nextSiblingProp) as RawElementServerWrapper;
                        }
                        catch (ElementNotAvailableException)
                        {
                            child = null;
                        }
                        prevChild = null;
                        continue;
                    }
                    else
                    {
                        // Nothing to fall back to, so stop enumerating.
                        break;
                    }
                }

                if (!asserted && Misc.IsRemoteObject(child))
                {
                    Misc.GetClientRemoteCallPermission(AutomationPermissionFlag.Read).Assert();
                    asserted = true;
                }

                // A match returns at once, so later siblings are visited only when this child's
                // subtree has none.
                RawElementServerWrapper res = child.FindInProc(useLogical, cond, depth);
                if (res != null)
                {
                    // Found it
                    return res;
                }

                prevChild = child;
                // No match in this child, so go down next branch
                child = nextChild;
            }

            // No match
            return null;
        }

        /// <summary>
        /// Returns true only when every condition matches, so an empty cond array matches any
        /// element; the first mismatch or an unavailable element gives false.
        /// </summary>
        private static bool CheckForMatch(RawElementServerWrapper el, MatchCondition [] cond)
        {
            for (int i = 0; i < cond.Length; i++)
            {
                object actual;
                try
                {
                    actual = el.GetPropertyValue(cond[i].Property);
                }
                catch (ElementNotAvailableException)
                {
                    return false;
                }

                // int arrays are compared with Misc.Compare, because Object.Equals on two arrays
                // compares references. Other values use Object.Equals, which compares boxed values
                // by content and treats two nulls as equal.
                if (actual is int[])
                {
                    if (!Misc.Compare(actual as int[], cond[i].Value as int[]))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!Object.Equals(actual, cond[i].Value))
                    {
                        return false;
                    }
                }
            }

            // All conditions matched
            return true;
        }
    }
}
