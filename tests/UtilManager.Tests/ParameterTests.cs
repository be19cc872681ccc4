/*
 * Drives parameter sets and parameters through the Module1 entry points the native host uses.
 * Names, types and values go in as unmanaged ANSI strings from Native.String. Values come back as
 * char pointers that are copied and then passed to releaseString. Each test builds its own root
 * set or root parameter and then checks one area: the value rules of each type, read-only,
 * locking, release of nested sets, or change notification.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using TtgHost;
using Xunit;

// Module1, ParameterManager and UtilManager are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welvonix.utils.Tests
{
    /// <summary>
    /// The host's parameter calls, made through Module1 as the host makes them.
    /// </summary>
    public unsafe class ParameterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so Module1.init runs before every test.
        /// </summary>
        public ParameterTests()
        {
            Module1.init();
        }

        /// <summary>
        /// The owning set id goes last, after the name and the type string.
        /// </summary>
        private static ulong Create(ulong set, string name, string type) => Module1.createParameter(Native.String(name), Native.String(type), set);

        private static void Set(ulong id, string value) => Module1.setParameterValue(id, Native.String(value));

        private static string Get(ulong id)
        {
            // A null pointer, as for a released parameter, maps to a null string.
            sbyte* value = Module1.getParameterValue(id);
            string ret = value == null ? null : new string(value);
            // The chars are copied into a managed string before the pointer goes back through
            // releaseString.
            Module1.releaseString(value);
            return ret;
        }

        [Fact]
        public void EachTypeTakesWhatItsRuleAllowsAndKeepsItsValueOtherwise()
        {
            ulong set = Module1.createRootParameterSet(Native.String("types"));
            // Each tuple holds a type, a value its rule accepts and one it refuses; for example,
            // int64 takes "42" and refuses "4.2", so Get still reads "42". String has no refused
            // value.
            var cases = new[] { ("bool", "true", "True"), ("int64", "42", "4.2"), ("double", "1e3", "four"), ("low,mid,high", "mid", "max"), ("string", "any text", null) };
            foreach (var (type, taken, refused) in cases)
            {
                // Each parameter is named after its type, so the names in the set differ.
                ulong id = Create(set, type, type);
                Set(id, taken);
                if (refused != null)
                    Set(id, refused);
                Assert.Equal(taken, Get(id));
            }

            ulong nothing = Create(set, "nothing", "void");
            Set(nothing, "x");
            // A void parameter takes the write but reads back as the empty string.
            Assert.Equal("", Get(nothing));
        }

        [Fact]
        public void ReadOnlyDropsValueWritesUntilItIsCleared()
        {
            ulong id = Module1.createRootParameter(Native.String("text"), Native.String("string"));
            // Writing the managed Value property skips setParameterValue, so read-only is tested
            // at the property.
            Parameter param = ParameterManager.getRef().findParameter(id);

            Module1.setParameterReadOnly(id, true);
            param.Value = "dropped";
            Assert.Equal("", Get(id));

            Module1.setParameterReadOnly(id, false);
            param.Value = "taken";
            Assert.Equal("taken", Get(id));
        }

        [Fact]
        public void ValueSetWhileLockedShowsAfterUnLockAndMarksTheParameterModified()
        {
            ulong id = Module1.createRootParameter(Native.String("level"), Native.String("int64"));
            // The host's read clears the flag that a new parameter starts with.
            Get(id);
            Assert.False(Module1.wasParameterModified(id));

            Module1.lockParameter(id);
            Set(id, "7");
            Assert.False(Module1.wasParameterModified(id));
            // While locked, the value written is held back and does not show.
            Assert.Equal("", Get(id));

            Module1.unLockParameter(id);
            // Unlocking makes the held value visible and marks the parameter modified.
            Assert.True(Module1.wasParameterModified(id));
            Assert.Equal("7", Get(id));
            Assert.False(Module1.wasParameterModified(id));
        }

        [Fact]
        public void ReleasingASetDropsTheParametersOfItsNestedSetsButTheRootStays()
        {
            ulong outer = Module1.createRootParameterSet(Native.String("outer"));
            ulong inner = Module1.createParameterSet(Native.String("inner"), outer);
            ulong id = Create(inner, "text", "string");
            Set(id, "kept");
            Assert.Equal("kept", Get(id));

            Module1.releaseParameterSet(outer);
            // Releasing outer also drops the parameter inside inner, so its read gives a null
            // pointer.
            Assert.Null(Get(id));

            ulong top = Module1.createRootParameter(Native.String("top"), Native.String("string"));
            Set(top, "kept");
            // Id 0 is released as a set, and the root parameter above must still read back.
            Module1.releaseParameterSet(0);
            Assert.Equal("kept", Get(top));
        }

        [Fact]
        public void AChangeOfAnyKindInASetReachesTheSetAndItsOwner()
        {
            ulong outer = Module1.createRootParameterSet(Native.String("outer"));
            ulong inner = Module1.createParameterSet(Native.String("inner"), outer);
            var seen = new List<NotifyCollectionChangedAction>();
            ParameterManager.getRef().findSet(outer).CollectionChanged += (sender, e) => seen.Add(e.Action);
            ParameterManager.getRef().findSet(inner).CollectionChanged += (sender, e) => seen.Add(e.Action);

            ParameterManager.getRef().findSet(inner).onChange(NotifyCollectionChangedAction.Add);
            // One Add on inner must raise exactly two events, both Reset, one on inner and one on
            // its owner.
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, seen.ToArray());
        }
    }
}
