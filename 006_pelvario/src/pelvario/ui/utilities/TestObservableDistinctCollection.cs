/*
 * Checks that ObservableDistinctCollection.Connect keeps target equal to the distinct first names
 * in source after every single add and remove.
 */
namespace pelvario.ui.utilities
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using NUnit.Framework;


	[TestFixture]
	public class TestObservableDistinctCollection
	{
		static class FirstNames
		{
			public const string JimBob = "Jim-bob";
			public const string Mary = "Mary";
			public const string Elizabeth = "Elizabeth";
			public const string Blanch = "Blanch";
			public const string Peter = "Peter";
			public const string Antawn = "Antawn";
		}


		static class LastNames
		{
			public const string Minnelli = "Minnelli";
			public const string Jamison = "Jamison";
			public const string Cooter = "Cooter";
			public const string Browder = "Browder";
			public const string Durst = "Durst";
			public const string Slate = "Slate";
		}


		[Test]
		public void ObservableDistinctCollectionTest() {
			var get_first_name = new Func<(string first, string last),string>(p=>p.first);

			var source = new ObservableCollection<(string first, string last)>();
			var target = new ObservableCollection<string>();

			using(var distinct_first_names = ObservableDistinctCollection.Connect(source, target, get_first_name)) {
				// Count matching the set's count proves target has no duplicates; the set
				// comparison proves it holds exactly the first names still present.
				void assert_valid() {
					var expected     = new System.Collections.Generic.HashSet<string>(source.Select(get_first_name).Distinct());
					var actual       = new System.Collections.Generic.HashSet<string>(target);
					Assert.That(target.Count == actual.Count);
					Assert.That(actual.SetEquals(expected));
				}

				// Includes an exact duplicate pair and first names shared by several entries, so a
				// name has to stay in target until its last entry goes.
				var test_contents = new(string,string)[] {
					(FirstNames.JimBob, LastNames.Cooter),
					(FirstNames.JimBob, LastNames.Cooter),
					(FirstNames.JimBob, LastNames.Browder),
					(FirstNames.Elizabeth, LastNames.Browder),
					(FirstNames.Antawn, LastNames.Jamison),
					(FirstNames.Blanch, LastNames.Minnelli),
					(FirstNames.Elizabeth, LastNames.Jamison),
					(FirstNames.Peter, LastNames.Durst),
					(FirstNames.Antawn, LastNames.Slate),
					(FirstNames.Mary, LastNames.Slate),
					(FirstNames.Blanch, LastNames.Cooter),
					(FirstNames.Mary, LastNames.Cooter),
					(FirstNames.Mary, LastNames.Minnelli),
					(FirstNames.Peter, LastNames.Browder),
					(FirstNames.Peter, LastNames.Slate)
				};

				foreach( var entry in test_contents ) {
					source.Add(entry);
					assert_valid();
				}
				
				// Assigned null first so the lambda can refer to itself and recurse.
				Action remove_all_recursively = null!;
				remove_all_recursively = ()=> {
					// RemoveAt(i++) skips the item that shifts into slot i, so each pass removes
					// every other entry. The recursion repeats until source is empty, so removals
					// hit many positions.
					for( int i=0; i<source.Count; ) {
						source.RemoveAt(i++);
						assert_valid();
					}
					
					if( source.Count>0 )
						remove_all_recursively();
				};
				
				remove_all_recursively();
			}
		}
	}
}
