using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation.Searcher;
using Xunit;

namespace AutomationTests
{
    public class SearchTests
    {
        // Root with One (Invoke), Two (HelpText "x") and Three (Invoke, HelpText "x").
        private static TestApp MakeApp()
        {
            TestApp app = new TestApp();
            app.Root.Add("One", new Rect(110, 110, 50, 50)).Patterns[InvokePattern.Pattern] = new Invokable();
            app.Root.Add("Two", new Rect(170, 110, 50, 50)).Properties[LogicalElement.HelpTextProperty] = "x";
            TestElement three = app.Root.Add("Three", new Rect(230, 110, 50, 50));
            three.Patterns[InvokePattern.Pattern] = new Invokable();
            three.Properties[LogicalElement.HelpTextProperty] = "x";
            return app;
        }

        /// <summary>
        /// Names keep the collection's order, so the assertions below also check the order of the
        /// results.
        /// </summary>
        private static string[] Names(LogicalElementCollection elements)
        {
            string[] names = new string[elements.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = (string)elements[i].GetPropertyValue(LogicalElement.NameProperty);
            return names;
        }

        private static LogicalElementSearcher Searcher(TestApp app, Condition condition)
        {
            LogicalElementSearcher searcher = new LogicalElementSearcher();
            searcher.Root = app.Element;
            searcher.Condition = condition;
            return searcher;
        }

        [Fact]
        public void FindFirstAndFindAllMatchTheConditions()
        {
            using (TestApp app = MakeApp())
            {
                // Only One and Three carry an Invoke provider, and only Two and Three have
                // HelpText "x".
                Condition invokable = new PatternPresentCondition(InvokePattern.Pattern);
                Condition helpX = new PropertyCondition(LogicalElement.HelpTextProperty, "x");

                Assert.Equal("Two", Searcher(app, helpX).FindFirst().GetPropertyValue(LogicalElement.NameProperty));
                // Root is searched as well, as the NotCondition case below shows; it drops out
                // here only because it has no Invoke provider.
                Assert.Equal(new[] { "One", "Three" }, Names(Searcher(app, invokable).FindAll()));
                Assert.Equal(new[] { "Three" }, Names(Searcher(app, new AndCondition(invokable, helpX)).FindAll()));
                Assert.Equal(new[] { "One", "Two", "Three" }, Names(Searcher(app, new OrCondition(invokable, helpX)).FindAll()));
                // Root matches because it has no HelpText at all, so the search starts at the root
                // itself and not only its children.
                Assert.Equal(new[] { "Root", "One" }, Names(Searcher(app, new NotCondition(helpX)).FindAll()));
                // A search with no match returns null instead of throwing.
                Assert.Null(Searcher(app, new PropertyCondition(LogicalElement.NameProperty, "none")).FindFirst());
                // an element value is matched by its runtime id with flags too
                Condition childOfRoot = new PropertyCondition(LogicalElement.ParentProperty, app.Element, 0);
                // Root is left out because it is not its own child.
                Assert.Equal(new[] { "One", "Two", "Three" }, Names(Searcher(app, childOfRoot).FindAll()));
            }
        }

        [Fact]
        public void QueryForDataGivesTheRequestedItems()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElementSearcher searcher = Searcher(app, new PatternPresentCondition(InvokePattern.Pattern));
                searcher.Requests.AddLogicalElementRequest();
                searcher.Requests.AddPropertyRequest(LogicalElement.NameProperty);
                searcher.Requests.AddPatternRequest(InvokePattern.Pattern);
                searcher.Requests.AddPatternPresentRequest(ValuePattern.Pattern);

                NodeDataCollection data = searcher.QueryForData();
                // Only One and Three are invokable, so data[1] is Three.
                Assert.Equal(2, data.Count);
                Assert.Equal("Three", data[1].GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal(app.Element.LastChild, data[1].GetLogicalElement());
                Assert.IsType<InvokePattern>(data[1].GetPattern(InvokePattern.Pattern));
                // No element registers a ValuePattern provider, so its presence is false.
                Assert.False(data[1].IsPatternPresent(ValuePattern.Pattern));
                // HelpText was not requested, so reading it throws even though Three has the
                // value.
                Assert.Throws<InvalidOperationException>(() => data[1].GetPropertyValue(LogicalElement.HelpTextProperty));
            }
        }

        [Fact]
        public void QueryForTreeGivesTheMatchingSubtree()
        {
            using (TestApp app = MakeApp())
            {
                // A null condition matches every element, so the tree holds Root and all its
                // children.
                LogicalElementSearcher searcher = Searcher(app, null);
                searcher.Requests.AddPropertyRequest(LogicalElement.NameProperty);

                TreeStructureNode root = searcher.QueryForTree();
                Assert.Equal("Root", root.NodeData.GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal("One", root.FirstChild.NodeData.GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal("Two", root.FirstChild.NextSibling.NodeData.GetPropertyValue(LogicalElement.NameProperty));
                // One has no children, so the tree ends there.
                Assert.Null(root.FirstChild.FirstChild);
            }
        }

        [Fact]
        public void SearchWithoutRootOrWithAnEmptyAndFails()
        {
            // A searcher without a Root cannot run.
            Assert.Throws<InvalidOperationException>(() => new LogicalElementSearcher().FindFirst());
            Assert.Throws<ArgumentException>(() => new AndCondition());
            // IgnoreCase is rejected when the value is not a string.
            Assert.Throws<ArgumentException>(() => new PropertyCondition(LogicalElement.NameProperty, 1, PropertyConditionFlags.IgnoreCase));
        }

        /// <summary>
        /// Invoke does nothing; only the presence of the provider matters to the conditions.
        /// </summary>
        private class Invokable : IInvokeInteropProvider
        {
            public void Invoke()
            {
            }
        }
    }
}
