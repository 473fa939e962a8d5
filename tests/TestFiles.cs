using System;
using System.IO;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport.Tests
{
    internal static class TestFiles
    {
        internal static FileInfo Data(string name)
        {
            return new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name));
        }
    }

    /// <summary>
    /// Answers every run name question with the same answer, and counts the questions.
    /// </summary>
    internal class FixedAnswer : IAskUserToVerifyRunName
    {
        private readonly bool answer;

        internal FixedAnswer(bool answer)
        {
            this.answer = answer;
        }

        internal int Questions { get; private set; }

        public bool IsNameCorrect(string runName, FileSystemInfo excelFileName)
        {
            Questions++;
            return answer;
        }
    }

    /// <summary>
    /// Stands for a user who cancels every dialog: the dialog is not shown and its default answer is given.
    /// </summary>
    internal class CancelledDialogs : IInvokeOnParentThread
    {
        public T InvokeIfRequired<T>(Func<T> function)
        {
            return default(T);
        }
    }
}
