/*
 * Contract for text-to-speech that lists the available Locale values and speaks text, optionally
 * with SpeechOptions; the speech calls take a CancellationToken that defaults to none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface ITextToSpeech
    {
        Task<IEnumerable<Locale>> GetLocalesAsync();
        Task SpeakAsync(string text, CancellationToken cancelToken = default(CancellationToken));
        Task SpeakAsync(string text, SpeechOptions options, CancellationToken cancelToken = default(CancellationToken));
    }
}
