/*
 * Contracts of the view aligner: a provider that starts an alignment run and tells when it ended,
 * and a reporting service that shows messages, exceptions and titled lists of align reports.
 */
using System;
using System.Collections.Generic;
using AlneNex.One.ViewAligner.Data.Models;
using AlneNex.One.ViewAligner.Services;

namespace AlneNex.One.ViewAligner.Interfaces
{
    public delegate void TaskFinishedDelegate();

    public interface IViewAlignProvider
    {
        event TaskFinishedDelegate TaskFinished;

        void Align(AlignSettings alignSettings);
    }

    public interface IReportingService
    {
        void Report(string message);

        void Report(Exception ex);

        void Report(List<AlignReport> reports, string title);
    }
}
