/*
 * Tests that ObservableAutoWrapper keeps a list of ViewModels in step with an ObservableCollection
 * of Models through add, remove, insert, move and replace. Model and ViewModel both return the
 * model's Name from ToString, so the test compares the two lists by name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using NLog.Fluent;
using NUnit.Framework;
using System.Collections.Generic;

namespace pelvario.ui.utility.test
{
    [TestFixture]
    internal class TestObservableAutoWrapper
    {
        private class Model
        {
            public string Name { get; set; }
            public override string ToString()
            {
                return Name;
            }
        }

        private class ViewModel
        {
            private Model _model;
            public ViewModel(Model m)
            {
                _model = m;
            }

            public override string ToString()
            {
                return _model.Name;
            }
        }


        [Test]
        public void ObservableAutoWrapperTest1()
        {
            var model = new ObservableCollection<Model>()
                {new Model() {Name = "Gallanex"}, new Model() {Name = "Bob"}};
            var vm = new ObservableAutoWrapper<ViewModel, Model>(model,
                (m) => { return new ViewModel(m); });

            // The names start as Gallanex and Bob.
            IsEqual(model, vm);

            model.Add(new Model() {Name = "Charlotte"});
            IsEqual(model, vm);

            var m = model[1];
            // Removing Bob leaves Gallanex and Charlotte.
            model.Remove(m);
            IsEqual(model, vm);

            // Reinserting Bob at index 0 gives Bob, Gallanex, Charlotte.
            model.Insert(0, m);
            IsEqual(model, vm);

            // The move gives Gallanex, Bob, Charlotte, and RemoveAt(0) below then leaves Bob,
            // Charlotte.
            model.Move(0, 1);
            IsEqual(model, vm);

            model.RemoveAt(0);
            IsEqual(model, vm);


            // Assigning through the indexer replaces Bob with Doug, and the insert then gives Bob,
            // Doug, Charlotte. This checks the replace and the insert in one comparison.
            model[0] = new Model() {Name = "Doug"};
            model.Insert(0, m);
            IsEqual(model, vm);
        }

        /// <summary>
        /// The Assert calls do the checking, the returned true is not read by any caller, and a
        /// difference in length is reported before any item is compared.
        /// </summary>
        private static bool IsEqual(IEnumerable<Model> ms, IEnumerable<ViewModel> vs)
        {
            var mss = ms.Select(i => i.ToString()).ToArray();
            var vss = vs.Select(i => i.ToString()).ToArray();
            Assert.AreEqual(mss.Length, vss.Length);
            for (int i = 0; i < mss.Length; ++i)
            {
                Assert.AreEqual(mss[i], vss[i]);
            }
            return true;
        }
    }

}
