/*
 * Checks the filter parameter classes and two data types in xUnit facts. It covers the generic
 * DeviceFilterParameter<T> and the ComAccess DeviceFilterParameter, built by name or by
 * FilterCriterion, and how a changed name or value stays in step with the criterion. It also
 * covers equality and order across both classes, and the messages, serialization and value rules
 * of DSErrorCodeException and RpMessageData. The assembly attribute below turns off parallel runs
 * for the whole test assembly, because the other test classes share SimulatedHardware's static
 * system list and connection table and reload them in their constructors.
 */
using System;
using System.Runtime.Serialization;
using torneTec.HostCoreServer.DeviceListProvider;
using Xunit;
using ComFilterParameter = torneTec.HostCoreServer.DeviceListProvider.ComAccess.DeviceFilterParameter;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.HostCoreServer.DeviceListProvider.Tests
{
    public class FilterParameterTests
    {
        [Fact]
        public void ParameterIsMadeByNameOrByCriterionAndAnUnknownNameThrows()
        {
            // A criterion name given as text maps to the FilterCriterion member of the same name,
            // so "SerialNumber" gives FilterCriterion.SerialNumber.
            var byName = new DeviceFilterParameter<uint>("SerialNumber", 7u);
            Assert.Equal(FilterCriterion.SerialNumber, byName.Criterion);
            // In the other direction, the FilterCriteria text is the criterion's name.
            var byCriterion = new DeviceFilterParameter<string>(FilterCriterion.AliasName, "Bench");
            Assert.Equal("AliasName", byCriterion.FilterCriteria);
            // A name that matches no FilterCriterion member throws ArgumentException from both the
            // generic and the COM constructor.
            Assert.Throws<ArgumentException>(() => new DeviceFilterParameter<uint>("Colour", 1u));
            Assert.Throws<ArgumentException>(() => new ComFilterParameter("Colour", 1u));
        }

        [Fact]
        public void ChangingCriterionOrValueKeepsNameAndCriterionTogether()
        {
            var parameter = new DeviceFilterParameter<uint>(FilterCriterion.SerialNumber, 7u);
            // Setting Criterion must also change the FilterCriteria text, and setting the text
            // through the ComAccess interface must change Criterion.
            parameter.Criterion = FilterCriterion.DsNumber;
            Assert.Equal("DsNumber", parameter.FilterCriteria);
            ((torneTec.HostCoreServer.DeviceListProvider.ComAccess.IDeviceFilterParameter)parameter).FilterCriteria = "IpAddress";
            Assert.Equal(FilterCriterion.IpAddress, parameter.Criterion);
            // The parameter typed uint refuses a string value with ArgumentException, because its
            // value type is fixed by T.
            Assert.Throws<ArgumentException>(() => parameter.FilterValue = "text");

            // The COM class takes an object value, so both the criterion name and the value can be
            // changed freely.
            var com = new ComFilterParameter(FilterCriterion.SerialNumber, 7u);
            com.FilterCriteria = "DsNumber";
            com.FilterValue = 9u;
            Assert.Equal(FilterCriterion.DsNumber, com.Criterion);
            Assert.Equal(9u, com.FilterValue);
            // After a refused name the criterion is still DsNumber, so a failed set leaves the old
            // state in place.
            Assert.Throws<ArgumentException>(() => com.FilterCriteria = "Colour");
            Assert.Equal(FilterCriterion.DsNumber, com.Criterion);
        }

        [Fact]
        public void EqualityAndOrderHoldAcrossTheGenericAndTheComClass()
        {
            var generic = new DeviceFilterParameter<uint>(FilterCriterion.SerialNumber, 7u);
            var com = new ComFilterParameter(FilterCriterion.SerialNumber, 7u);
            // Equality compares criterion and value, not the class, so a generic and a COM
            // parameter with SerialNumber and 7u are equal both ways and must hash alike.
            Assert.True(generic.Equals(com));
            Assert.True(com.Equals(generic));
            Assert.Equal(generic.GetHashCode(), com.GetHashCode());

            // Here the criteria differ and decide the order, since the values 7 and 1 alone would
            // give a positive result.
            Assert.True(generic.CompareTo(new DeviceFilterParameter<uint>(FilterCriterion.DsNumber, 1u)) < 0);
            // With equal criteria the values decide: 7 comes before 8.
            Assert.True(generic.CompareTo(new DeviceFilterParameter<uint>(FilterCriterion.SerialNumber, 8u)) < 0);
            // Values also compare across the two classes: "b" after "a" gives a positive result.
            Assert.True(new DeviceFilterParameter<string>(FilterCriterion.AliasName, "b").CompareTo(new ComFilterParameter(FilterCriterion.AliasName, "a")) > 0);
            // The same criterion and number with a different value type (uint against int) does
            // not compare as equal, a string "7" is not equal either, and a plain string is not a
            // parameter at all.
            Assert.NotEqual(0, generic.CompareTo(new DeviceFilterParameter<int>(FilterCriterion.SerialNumber, 7)));
            Assert.False(generic.Equals(new DeviceFilterParameter<string>(FilterCriterion.SerialNumber, "7")));
            Assert.False(generic.Equals("SerialNumber"));
        }

        [Fact]
        public void ToStringGivesCriterionAndValueAndTheComConstructorStartsAtInterfaceType()
        {
            // ToString writes the criterion name, " = " and the value.
            Assert.Equal("SerialNumber = 7", new DeviceFilterParameter<uint>(FilterCriterion.SerialNumber, 7u).ToString());
            // The parameterless COM constructor starts at InterfaceType with the uint 0, so its
            // text is "InterfaceType = 0".
            var com = new ComFilterParameter();
            Assert.Equal(FilterCriterion.InterfaceType, com.Criterion);
            Assert.Equal(0u, com.FilterValue);
            Assert.Equal("InterfaceType = 0", com.ToString());
        }
    }

    /// <summary>
    /// These facts on DSErrorCodeException and RpMessageData need no systems or handles.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void ErrorMessagesNameModuleAndCode()
        {
            // Code 0 counts as unknown, and a null or empty module name counts as unspecified; the
            // four cases cover each pair, and only the case with neither code nor module leaves
            // out the word torneTec.
            Assert.Equal("An internal error occured in an unspecified module. The error code is unknown.", new DSErrorCodeException(0, null).Message);
            Assert.Equal("An internal error occured in module \"Dsp\". The torneTec error code is unknown.", new DSErrorCodeException(0, "Dsp").Message);
            Assert.Equal("An internal error occured in an unspecified module. The torneTec error code is 5.", new DSErrorCodeException(5, "").Message);
            Assert.Equal("An internal error occured in module \"Dsp\". The torneTec error code is 5.", new DSErrorCodeException(5, "Dsp").Message);
        }

        [Fact]
        public void GetObjectDataWritesCodeAndModule()
        {
            // GetObjectData stores the code as Int32 under "ErrorCode" and the module under
            // "ModuleName", and a SerializationInfo built by hand reads them back.
            var info = new SerializationInfo(typeof(DSErrorCodeException), new FormatterConverter());
            new DSErrorCodeException(5, "Dsp").GetObjectData(info, new StreamingContext());
            Assert.Equal(5, info.GetInt32("ErrorCode"));
            Assert.Equal("Dsp", info.GetString("ModuleName"));
        }

        [Fact]
        public void MessageDataPrintsHexComparesNumbersAndCopiesTheArray()
        {
            // The constructor copies the low-level bytes, so changing the caller's array
            // afterwards leaves LowLevelData[0] at 1.
            byte[] lowLevel = { 1, 2 };
            var data = new RpMessageData(255, 1, 2, 3, 16, lowLevel);
            lowLevel[0] = 9;
            Assert.Equal(1, data.LowLevelData[0]);
            // ToString prints the five numbers in lower-case hex without leading zeros, so 255 and
            // 16 become 0xff and 0x10; the low-level bytes are not printed.
            Assert.Equal("{ 0xff 0x1 0x2 0x3 0x10}", data.ToString());
            // == and Equals compare only the five numbers, so a null or different byte array still
            // counts as equal, while a last number of 17 against 16 does not.
            Assert.True(data == new RpMessageData(255, 1, 2, 3, 16, null));
            Assert.True(data.Equals(new RpMessageData(255, 1, 2, 3, 16, new byte[] { 7 })));
            Assert.True(data != new RpMessageData(255, 1, 2, 3, 17, lowLevel));
            // A null array gives an empty LowLevelData rather than null.
            Assert.Empty(new RpMessageData(0, 0, 0, 0, 0, null).LowLevelData);
        }
    }
}
