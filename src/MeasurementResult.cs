/*
 * Holds one measurement's outcome as a serializable record that is read-only after construction:
 * the constructor copies each argument into a private field, and each property returns its field
 * unchanged. The Browsable and Category attributes group the properties for display in a property
 * grid, while ResultXML carries no such attributes.
 */
using System;
using System.ComponentModel;

namespace Agilent.Velmevio.Apps.Remote
{
    /// <summary>
    /// Hold the result of a measurement run on the scope
    /// </summary>
    [Serializable()]
    public class MeasurementResult
    {
        private int mTestID;
        private string mParameterName;
        private double mActualValue;
        private double mMargin;
        private bool mMarginApplicable;
        private bool mPassed;
        /// <summary>
        /// Only the array reference is kept, so changes to the caller's array show through
        /// ImageFiles, and a null argument leaves ImageFiles null.
        /// </summary>
        private string[] mImageFiles;

        public string ResultXML
        {
            get { return mResultsXML; }
        }
        /// <summary>
        /// Like every other field here, this is set only by the constructor, which keeps an
        /// instance unchanged after creation.
        /// </summary>
        private string mResultsXML;

        /// <summary>
        /// No argument is checked, so Margin holds whatever was passed, even when marginApplicable
        /// is false.
        /// </summary>
        public MeasurementResult(int testID, string parameterName, double actualValue, double margin,
            bool marginApplicable, bool passed, string[] ImageFiles, string resultsXML)
        {
            mTestID = testID;
            mParameterName = parameterName;
            mActualValue = actualValue;
            mMargin = margin;
            mMarginApplicable = marginApplicable;
            mPassed = passed;
            mImageFiles = ImageFiles;
            mResultsXML = resultsXML;
        }

        [Browsable(true)]
        [Category("Test Information")]
        public int TestID
        {
            get { return mTestID; }
        }

        [Browsable(true)]
        [Category("Test Information")]
        public string ParameterName
        {
            get { return mParameterName; }
        }

        [Browsable(true)]
        [Category("Results")]
        public double ActualValue
        {
            get { return mActualValue; }
        }

        [Browsable(true)]
        [Category("Results")]
        public string[] ImageFiles
        {
            get { return mImageFiles; }
        }

        [Browsable(true)]
        [Category("Results")]
        public double Margin
        {
            get { return mMargin; }
        }

        [Browsable(true)]
        [Category("Results")]
        public bool MarginApplicable
        {
            get { return mMarginApplicable; }
        }

        [Browsable(true)]
        [Category("Results")]
        public bool Passed
        {
            get { return mPassed; }
        }
    } /* End of class MeasurementResult */
}
