/*
 * Runs the built app as a child process, types lines that the WebView turns into navigations or
 * permission requests, and checks what it prints. Each run stores files under XDG_DATA_HOME, which
 * .NET on Linux uses for LocalApplicationData. Offline runs go through unshare -n, so the app has
 * no network interface but loopback. The converter is tested directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NorriRen;
using Windows.UI.Xaml;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own empty data folder.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory().FullName;

    // The built app as it starts here: lines typed in, its screen read back.
    string Run(string input, bool offline = false)
    {
        var start = new ProcessStartInfo("unshare", (offline ? "-n " : "") + "dotnet " + typeof(MainPage).Assembly.Location)
        { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["XDG_DATA_HOME"] = data;
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        // Offline, input stays open, so the app keeps running until the 5-second wait ends and the
        // process tree is killed; whatever it printed until then is read back.
        if (!offline) process.StandardInput.Close();
        if (!process.WaitForExit(offline ? 5000 : 30000))
            process.Kill(true);
        return process.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void OnlineStartOpensPortal() => Assert.Contains("https://kiosk.example/portal/index.php?main_section=kiosk_start", Run(""));

    [Fact]
    public void OfflineStartRetriesMessage()
    {
        var screen = Run("Media\n", offline: true);
        // Split yields more than two pieces only if the message appears at least twice, e.g. two
        // occurrences give three pieces.
        Assert.True(screen.Split("Cannot Connect.").Length > 2, screen);
        Assert.Contains("Media Allow", screen);
        Assert.DoesNotContain("kiosk.example", screen);
    }

    [Fact]
    public void OnlyMediaPermissionIsAllowed()
    {
        var screen = Run("Media\nGeolocation\n");
        Assert.Contains("Media Allow", screen);
        Assert.Contains("Geolocation Unknown", screen);
    }

    [Theory]
    [InlineData("kiosk_cc_swipe", "kiosk_needs_cc_swipe.txt")]
    [InlineData("kiosk_print_receipt", "kiosk_needs_receipt_printed.txt")]
    [InlineData("cancelcc", "kiosk_cc_payment_cancelled.txt")]
    [InlineData("kiosk_print_label", "kiosk_needs_label_printed.txt")]
    [InlineData("kiosk_cc_swipe&kiosk_print_label", "kiosk_needs_cc_swipe.txt kiosk_needs_label_printed.txt")]
    [InlineData("kiosk_home", "")]
    public void NavigationDropsFlagFiles(string step, string files)
    {
        Run($"https://kiosk.example/?{step}\n");
        // Created here so GetFiles works when the app wrote nothing, as in the kiosk_home case.
        var folder = Directory.CreateDirectory(Path.Combine(data, "NorriRen", "LocalState"));
        Assert.Equal(files.Split(' ', StringSplitOptions.RemoveEmptyEntries), folder.GetFiles().Select(f => f.Name).Order());
    }

    [Fact]
    public void ConverterShowsOnlyTrue()
    {
        var converter = new BooleanToVisibilityConverter();
        Assert.Equal(Visibility.Visible, converter.Convert(true, null, null, null));
        Assert.Equal(true, converter.ConvertBack(Visibility.Visible, null, null, null));
        foreach (var value in new object[] { false, null, "True", Visibility.Collapsed })
        {
            Assert.Equal(Visibility.Collapsed, converter.Convert(value, null, null, null));
            Assert.Equal(false, converter.ConvertBack(value, null, null, null));
        }
    }
}
