/*
 * Wraps another IBleService to add permission checks, Polly retry and timeout policies, telemetry
 * and user-facing exceptions around connect, read, write and scan. The remaining members pass
 * straight through. Each operation builds a Polly Context that collects timestamped events and
 * every caught exception. When an operation finally fails, those exceptions become the inner
 * exceptions of a connection-failed or connection-lost exception. Reads and writes run under a
 * retry policy that, for disconnection-type failures, reconnects through the timeout-guarded
 * Connect overload, which may itself fall back to scanning and matching the stored serial number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Humanizer;
using Microsoft.Extensions.Logging;
using NodaTime;
using Plugin.BLE.Abstractions.Exceptions;
using Polly;
using Polly.Retry;
using Polly.Timeout;
using Quanotia.Contracts;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Abstractions.Persistence;
using Quanotia.Mobile.Installer.App.Contracts;
using Quanotia.Mobile.Installer.Contracts.Ble;
using SharedResources = Quanotia.Mobile.SharedResources;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    public class ResilientBleService : IBleService
    {
        /// <summary>
        /// Inner service that performs every actual BLE call; this class only adds policies and
        /// logging around it, and the pass-through members read its state directly.
        /// </summary>
        private readonly IBleService bleService;
        private readonly IAppCenterTelemetryLogger logger;
        /// <summary>
        /// Only read by ReconnectUsingNameAsUniqueId, for the serial number of the latest stored
        /// connection.
        /// </summary>
        private readonly IBleContext appState;
        /// <summary>
        /// Asked for permission before each Connect overload and before Scan, not before reads or
        /// writes.
        /// </summary>
        private readonly IBlePermissionService blePermissionService;

        public ResilientBleService(IBleService bleService, IAppCenterTelemetryLogger logger, IBleContext appState,
                                   IBlePermissionService blePermissionService)
        {
            this.logger = logger;
            this.appState = appState;
            this.blePermissionService = blePermissionService;
            this.bleService = bleService;
        }

        public bool HasActiveDeviceConnection => bleService.HasActiveDeviceConnection;

        public BleDeviceDto CurrentTargetDevice => bleService.CurrentTargetDevice;

        /// <summary>
        /// Returns the inner service's result; ReconnectUsingNameAsUniqueId relies on a false
        /// result to decide whether to disconnect the device it connected.
        /// </summary>
        public bool ChangeTargetDevice(BleDeviceDto device)
            => bleService.ChangeTargetDevice(device);

        /// <summary>
        /// Connect overload used by the reconnection retry handler: it reuses the caller's Context
        /// so reconnect events and errors land in the same record as the failing read or write, and
        /// it allows 30 s instead of 20 s. Unlike the other overload, it does not pass
        /// OperationCanceledException through unchanged. Every failure, cancellation included,
        /// becomes a BluetoothConnectionFailedException named after the current target device
        /// rather than the device argument.
        /// </summary>
        public async Task Connect(BleDeviceDto device, Context context, CancellationToken cancellationToken = default)
        {
            Guid? deviceId = device.Id;
            await this.blePermissionService.CheckAndRequestPermission().ConfigureAwait(true);

            AddEventToContext(context, $"Reconnect: {this.bleService.CurrentTargetDevice?.Name}");

            try
            {
                // The 30 s limit covers the whole connect pipeline, including its
                // BleConnectFailureException retry and any scan-based reconnect, not each attempt
                // alone.
                await BleConnectTimeoutPolicy(TimeSpan.FromSeconds(30), cancellationToken)
                    .ExecuteAsync(async (ctx, ct) =>
                    {
                        await this.CriticalConnect(ct, device, ctx).ConfigureAwait(true);
                    }, context, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw GetUserFriendlyConnectionFailedException(CurrentTargetDevice, e, context);
            }
        }

        /// <summary>
        /// Awaits the inner connect and logs the outcome at debug level; exceptions are rethrown
        /// unchanged so the surrounding policies can classify them by type. The Context argument is
        /// not used here.
        /// </summary>
        private async Task CriticalConnect(CancellationToken ct, BleDeviceDto device, Context ctx)
        {
            try
            {
                await bleService.Connect(device, ct).ConfigureAwait(true);
                logger.LogDebug("BleService Connect -> {@Device}", device);
            }
            catch
            {
                logger.LogDebug("BleService Connect Failed -> {@Device}", device);
                throw;
            }
        }

        public async Task Connect(BleDeviceDto device, CancellationToken cancellationToken = default)
        {
            await this.blePermissionService.CheckAndRequestPermission().ConfigureAwait(true);
            // The context key is built from the current target's name, which may differ from the
            // device argument being connected.
            var context = new Context($"Connect: {this.bleService.CurrentTargetDevice?.Name}");
            try
            {
                // Worked case with 20 s in total: if the first attempt throws
                // BleConnectFailureException after 3 s, the policy waits 1 s and tries again,
                // leaving about 16 s before the pessimistic timeout throws TimeoutException.
                await BleConnectTimeoutPolicy(TimeSpan.FromSeconds(20), cancellationToken)
                    .ExecuteAsync(async (ctx, ct) =>
                    {
                        await this.CriticalConnect(ct, device, ctx).ConfigureAwait(true);
                    }, context, cancellationToken).ConfigureAwait(false);
            }
            catch(OperationCanceledException)
            {
                // Cancellation reaches the caller as cancellation instead of being turned into a
                // connection-failed exception.
                throw;
            }
            catch (Exception e)
            {
                throw GetUserFriendlyConnectionFailedException(device, e, context);
            }
        }

        public Task Disconnect(Guid deviceId)
            => bleService.Disconnect(deviceId);

        /// <summary>
        /// Single read attempt without policies: logs the returned bytes as hex
        /// (BitConverter.ToString gives the form 0A-FF) with the characteristic's catalogue name,
        /// or logs and rethrows so the retry policies see the original exception type. The Context
        /// argument is not used here.
        /// </summary>
        public async Task<byte[]> CriticalRead(Guid serviceId, Guid characteristicId, Context ctx,
                                               CancellationToken ct)
        {
            try
            {
                var result = await bleService.ReadAsync(serviceId, characteristicId, ct).ConfigureAwait(false);
                logger.LogDebug("BleService Read {Bytes} -> {Characteristic}", BitConverter.ToString(result),
                    GetNameFromCharacteristicId(characteristicId));
                return result;
            }
            catch(Exception e)
            {
                logger.LogDebug("BleService Read Failed {Characteristic} -> {@Error}", GetNameFromCharacteristicId(characteristicId), e);
                throw;
            }
        }

        /// <summary>
        /// Worked case: a BleReadFailureException on every call gives the inner policy two attempts
        /// 100 ms apart. The outer policy then reconnects and the inner policy tries twice more.
        /// That makes up to four reads, each limited to 15 s, before the last error becomes a
        /// BluetoothConnectionLostException.
        /// </summary>
        public async Task<byte[]> ReadAsync(Guid serviceId, Guid characteristicId, CancellationToken cancellationToken = default)
        {
            var operationId = $"BleRead {GetNameFromCharacteristicId(characteristicId)}";
            var context = new Context(operationId);
            // Called outside the try, so a missing target device surfaces as
            // NoActiveBleConnectionException instead of being wrapped as connection lost.
            await AssertActiveBleConnection(context, cancellationToken).ConfigureAwait(true);
            try
            {
                return await BleRetryPolicyWithReconnection(cancellationToken).ExecuteAsync(async (ctx, ct) =>
                {
                    // Restarted on every attempt, so each tracked duration covers that attempt
                    // alone, not the whole retry sequence.
                    var stopwatch = Stopwatch.StartNew();
                    try
                    {
                        var result = await CriticalRead(serviceId, characteristicId, ctx, ct).ConfigureAwait(true);

                        logger.TrackTask($"BleRead {GetNameFromCharacteristicId(characteristicId)}",
                                    stopwatch.Elapsed, new (string, object)[] { ("CorrelationId", ctx.CorrelationId), ("ByteLength", result.Length),
                                                               ("Success", true), ("Context", ctx.OperationKey) });

                        return result;
                    }
                    catch (Exception e)
                    {
                        // Recording each failed attempt in the context is what lets the final
                        // exception list every attempt's error as an inner exception.
                        AddErrorToContext(ctx, e);
                        logger.TrackTask($"BleRead {GetNameFromCharacteristicId(characteristicId)}", stopwatch.Elapsed,
                                    new (string, object)[] { ("CorrelationId", ctx.CorrelationId), ("Success", false),
                                            ("Context", ctx.OperationKey), ("ErrorType", e.GetType().Name),
                                                                ("ErrorMessage", e.Message) });

                        throw;
                    }
                }, context, cancellationToken).ConfigureAwait(false);
            }
            catch(OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Everything except cancellation, including a failed reconnect thrown from the
                // retry handler, is reported as connection lost.
                throw GetUserFriendlyConnectionLostException(CurrentTargetDevice, e, context);
            }
        }

        public Task<int> RequestMtu(int mtu, CancellationToken cancellationToken = default)
            => bleService.RequestMtu(mtu, cancellationToken);

        /// <summary>
        /// Runs under an overall pessimistic timeout of the inner service's ScanTimeout plus 4 s;
        /// were ScanTimeout 10 s, the limit would be 14 s. On timeout, the callback throws
        /// OperationCanceledException carrying the scan task's id and status, so a hung scan is
        /// reported like a cancellation.
        /// </summary>
        public async Task<IReadOnlyCollection<BleDeviceDto>> Scan(CancellationToken cancellationToken,
                                                                  params Guid[] serviceIds)
        {
            await this.blePermissionService.CheckAndRequestPermission().ConfigureAwait(true);
            // A fresh GUID makes each scan's context key distinct in logs.
            var context = new Context($"ResilientScan: {Guid.NewGuid()}");

            var policy = Policy
                .TimeoutAsync(BleService.ScanTimeout + TimeSpan.FromSeconds(4), TimeoutStrategy.Pessimistic,
                              (ctx, timeout, task, e) =>
                              {
                                  throw new OperationCanceledException(
                                      $"Scan task {task.Id}:{task.Status} for {ctx.CorrelationId} -> {ctx.OperationKey} exceeded timing " +
                                      $"allowance ({timeout})", e);
                              });

            var discoveredDevices = await policy.ExecuteAsync(async (ctx, ct) =>
                    await this.CriticalScan(ct, ctx, serviceIds).ConfigureAwait(true), context, cancellationToken)
                .ConfigureAwait(false);

            // If any device came back without a name, the whole scan runs once more with the same
            // policy and context, and its result replaces the first. The second result is returned
            // even if it still holds unnamed devices. An empty first result skips the rescan.
            if (discoveredDevices.Any(x => string.IsNullOrEmpty(x.Name)))
            {
                discoveredDevices = await policy.ExecuteAsync(async (ctx, ct) =>
                        await this.CriticalScan(ct, ctx, serviceIds).ConfigureAwait(true), context, cancellationToken)
                    .ConfigureAwait(false);
            }

            return discoveredDevices;
        }

        /// <summary>
        /// Starts the inner scan and returns its task without awaiting it. The catch therefore only
        /// sees exceptions thrown synchronously by the call, and the success line is logged once
        /// the task exists rather than when the scan ends. The caller's await observes the scan's
        /// own result or failure.
        /// </summary>
        private Task<IReadOnlyCollection<BleDeviceDto>> CriticalScan(CancellationToken ct, Context ctx,
                                                                     params Guid[] serviceIds)
        {
            try
            {
                AddEventToContext(ctx, "BleServiceScan");
                var result = bleService.Scan(ct, serviceIds);
                logger.LogDebug("BleService Scan -> {@Context}", ctx);
                return result;
            }
            catch
            {
                logger.LogDebug("BleService Scan Failed-> {@Context}", ctx);
                throw;
            }
        }

        /// <summary>
        /// Mirrors ReadAsync, but its catch has no cancellation case, so an
        /// OperationCanceledException also becomes a BluetoothConnectionLostException. A
        /// BleWriteFailureException is handled only by the outer policy, so it leads to one
        /// reconnect and one more write, with no 100 ms quick retry.
        /// </summary>
        public async Task WriteAsync(Guid serviceId, Guid characteristicId, byte[] bytes, CancellationToken cancellationToken = default)
        {
            var operationId = $"BleWrite {GetNameFromCharacteristicId(characteristicId)}";
            var context = new Context(operationId);
            await AssertActiveBleConnection(context, cancellationToken).ConfigureAwait(true);
            try
            {
                await BleRetryPolicyWithReconnection(cancellationToken).ExecuteAsync(async (ctx, ct) =>
                {
                    var stopwatch = Stopwatch.StartNew();
                    try
                    {
                        await CriticalWrite(serviceId, characteristicId, bytes, ctx, ct).ConfigureAwait(false);
                        logger.TrackTask($"BleWrite {GetNameFromCharacteristicId(characteristicId)}", stopwatch.Elapsed,
                                    new (string, object)[] { ("CorrelationId", ctx.CorrelationId), ("Success", true),
                                            ("Context", ctx.OperationKey) });
                    }
                    catch (Exception e)
                    {
                        AddErrorToContext(ctx, e);
                        logger.TrackTask($"BleWrite {GetNameFromCharacteristicId(characteristicId)}", stopwatch.Elapsed,
                                    new (string, object)[] { ("Success", false), ("CorrelationId", ctx.CorrelationId),
                                            ("Context", ctx.OperationKey), ("ErrorType", e.GetType().Name),
                                                                ("ErrorMessage", e.Message) });
                        throw;
                    }
                }, context, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                throw GetUserFriendlyConnectionLostException(CurrentTargetDevice, e, context);
            }
        }

        /// <summary>
        /// Single write attempt; logs the payload as hex on both success and failure, then rethrows
        /// so the policies can classify the error.
        /// </summary>
        private async Task CriticalWrite(Guid serviceId, Guid characteristicId, byte[] bytes, Context ctx, CancellationToken ct)
        {
            try
            {
                await bleService.WriteAsync(serviceId, characteristicId, bytes, ct).ConfigureAwait(false);
                logger.LogDebug("BleService Write {Bytes} -> {Characteristic}", BitConverter.ToString(bytes), GetNameFromCharacteristicId(characteristicId));
            }
            catch(Exception e)
            {
                logger.LogDebug("BleService Write Failed {Bytes} -> {Characteristic} -> {@Error}", BitConverter.ToString(bytes), GetNameFromCharacteristicId(characteristicId), e);
                throw;
            }
        }

        /// <summary>
        /// Records e in the context, then gathers every exception stored there, from earlier
        /// attempts, retries and reconnects, as inner exceptions. The resource message is formatted
        /// with the device name using the invariant culture; a null device formats with an empty
        /// name.
        /// </summary>
        public BluetoothConnectionFailedException GetUserFriendlyConnectionFailedException(BleDeviceDto device,
                                                                                           Exception e,
                                                                                           Context context)
        {
            AddErrorToContext(context, e);
            var innerExceptions = context.Values.Where(x => x is Exception).Cast<Exception>();
            var exceptionWithUserFriendlyMessage = string.Format(CultureInfo.InvariantCulture,
                SharedResources.BluetoothConnectionFailedExceptionMessage, device?.Name);
            return new BluetoothConnectionFailedException(exceptionWithUserFriendlyMessage, innerExceptions, device, context);
        }

        /// <summary>
        /// Same as the connection-failed variant, but used by ReadAsync and WriteAsync when an
        /// established link is lost.
        /// </summary>
        public BluetoothConnectionLostException GetUserFriendlyConnectionLostException(BleDeviceDto device, Exception e,
                                                                                      Context context)
        {
            AddErrorToContext(context, e);
            var innerExceptions = context.Values.Where(x => x is Exception).Cast<Exception>();
            var exceptionWithUserFriendlyMessage = string.Format(CultureInfo.InvariantCulture,
                SharedResources.BluetoothConnectionLostExceptionMessage, device?.Name);
            return new BluetoothConnectionLostException(exceptionWithUserFriendlyMessage, innerExceptions, device, context);
        }

        /// <summary>
        /// Only checks that a target device is set, not HasActiveDeviceConnection, so a target
        /// whose link has dropped passes here and is left to the reconnecting retry policy. It
        /// throws directly instead of returning a faulted task.
        /// </summary>
        public Task AssertActiveBleConnection(Context context, CancellationToken cancellationToken)
        {
            if (bleService.CurrentTargetDevice == null)
            {
                throw new NoActiveBleConnectionException(SharedResources.NoActiveBleConnectionExceptionMessage);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Fallback reconnect: scan for the configuration services, connect to the first device
        /// found, and read its serial number. The device is accepted only if that serial matches
        /// the latest stored connection. The previous target is captured first so it can be
        /// restored on a mismatch. Its id (Guid.Empty if there was none) labels exceptions and
        /// telemetry. Success and failure are both tracked, and failures are rethrown.
        /// </summary>
        public async Task ReconnectUsingNameAsUniqueId(TimeSpan timeout, Context context, CancellationToken cancellationToken)
        {
            var currentDevice = bleService.CurrentTargetDevice;
            var name = bleService.CurrentTargetDevice?.Name;
            var deviceId = bleService.CurrentTargetDevice?.Id ?? Guid.Empty;
            var existingConnectionSerialNumber = appState.GetLatestConnection()?.SerialNumber;
            try
            {
                // Without a stored serial number there is nothing to verify a scanned device
                // against, so the method fails before scanning.
                if (string.IsNullOrEmpty(existingConnectionSerialNumber))
                {
                    throw new BleDeviceNotFoundException(
                        "Cannot reconnect using bluetooth device serial number, since serial number is null or empty", deviceId);
                }

                AddEventToContext(context, "Scan");
                var results = await CriticalScan(cancellationToken, context, BleCatalogue.ConfigurationService.Id,
                    BleCatalogue.ConfigurationService.SmartInverterAdvertServiceId).ConfigureAwait(false);

                // Only the first scan result is tried; if it is the wrong unit, the method fails
                // rather than trying other results.
                var device = results.FirstOrDefault();
                if (device == null)
                {
                    throw new BleDeviceNotFoundException("Cannot reconnect using bluetooth, no device found after scanning.", deviceId);
                }
                await CriticalConnect(cancellationToken, device, context).ConfigureAwait(true);
                // Read directly from the inner service, bypassing the retry policies; the service
                // id depends on whether the device is an online API installation.
                var serialNumberBytes = await bleService.ReadAsync(BleCatalogue.ConfigurationService.GetServiceId(device.IsOnlineApiInstallation), BleCatalogue.ConfigurationService.SerialNumber, cancellationToken).ConfigureAwait(false);
                var serialNumber = BleByteEncoding.DecodeSerialNumber(serialNumberBytes);
                // A mismatch means a different unit answered, so the previous device is made the
                // target again before throwing.
                if (serialNumber != existingConnectionSerialNumber)
                {
                    if (!ChangeTargetDevice(currentDevice))
                    {
                        // Could not change back, so destroy the connection we created.
                        await Disconnect(device.Id).ConfigureAwait(true);
                    }
                    throw new BleDeviceNotFoundException($"Cannot reconnect using bluetooth device serial number {existingConnectionSerialNumber}, since device was not found in after scanning.", deviceId);
                }
                logger.TrackEvent("BleReconnectWithName", new (string, object)[] {
                        ("DeviceId", device.Id),
                        ("CorrelationId", context.CorrelationId),
                        ("OperationKey", context.OperationKey),
                        ("OldDeviceId", deviceId),
                        ("DeviceName", name),
                        ("ReconnectOutcome", OutcomeType.Successful) });
            }
            catch (Exception exception)
            {
                logger.TrackEvent("BleReconnectWithName", new (string, object)[] {
                    ("OldDeviceId", deviceId),
                    ("CorrelationId", context.CorrelationId),
                    ("OperationKey", context.OperationKey),
                    ("DeviceName", name),
                    ("ReconnectOutcome", OutcomeType.Failure),
                    ("ReconnectError", exception.Message) });
                throw;
            }
        }

        /// <summary>
        /// Inner policy: one quick retry after 100 ms for characteristic and read failures and for
        /// a collection-modified error matched by its exact message, wrapped around a 15 s
        /// pessimistic timeout. The timeout is the inner part, so it applies to each attempt
        /// separately; two attempts can take about 30.1 s in total. A new policy instance is built
        /// on every read of this property.
        /// </summary>
        public IAsyncPolicy BleRetryPolicy =>
            Policy
                .Handle<BleCharacteristicNotFoundException>()
                .Or<BleReadFailureException>()
                .Or<CharacteristicReadException>()
                .Or<InvalidOperationException>(e => e.Message == "Collection was modified; enumeration operation may not execute.")
                .WaitAndRetryAsync(retryCount: 1, _ => TimeSpan.FromMilliseconds(100), (e, delay, retries, context) =>
                {
                    AddErrorToContext(context, e);
                })
                .WrapAsync(Policy.TimeoutAsync(TimeSpan.FromSeconds(15), TimeoutStrategy.Pessimistic, HandleBleReadWriteTimeout));

        /// <summary>
        /// Records the error, then throws BleOperationTimeoutException in place of Polly's timeout
        /// exception. It carries the current target, the context, the humanized duration (such as
        /// "15 seconds") and the abandoned task's status.
        /// </summary>
        private async Task HandleBleReadWriteTimeout(Context context, TimeSpan timeout, Task task, Exception e)
        {
            AddErrorToContext(context, e);
            throw new BleOperationTimeoutException(
                $"Timeout {timeout.Humanize()} occured performing {context.OperationKey}, task status: {task?.Status}, {e.Message}",
                bleService.CurrentTargetDevice,
                context);
        }

        /// <summary>
        /// Outer policy: one retry, preceded by a reconnect, for disconnection, missing service or
        /// characteristic, and read or write failures, wrapped around BleRetryPolicy.
        /// Characteristic and read failures are handled by both layers. Disconnect, missing service
        /// and write failures skip the quick inner retry.
        /// </summary>
        public IAsyncPolicy BleRetryPolicyWithReconnection(CancellationToken cancellationToken)
        {
            return Policy
                .Handle<BleDeviceDisconnectedException>()
                .Or<BleServiceNotFoundException>()
                .Or<BleCharacteristicNotFoundException>()
                .Or<BleWriteFailureException>()
                .Or<BleReadFailureException>()
                .Or<CharacteristicReadException>()
                .RetryAsync(1, GetRetryHandlerForServiceNotFoundAndDisconnected(cancellationToken)).WrapAsync(this.BleRetryPolicy);
        }

        /// <summary>
        /// Builds the onRetry callback: it reconnects to the current target through the 30 s
        /// Connect overload using the operation's context, then tracks a BleReconnect event. If the
        /// reconnect throws, the event records the failure and the exception propagates out of the
        /// retry policy, so the operation is not retried.
        /// </summary>
        private Func<Exception, int, Context, Task> GetRetryHandlerForServiceNotFoundAndDisconnected(CancellationToken cancellationToken)
        {
            return async (e, retryCount, context) =>
                {
                    AddErrorToContext(context, e);
                    // Labels the event with the operation stored on a disconnect exception, the
                    // type name for a missing service, and an empty string otherwise.
                    var operationName = e is BleDeviceDisconnectedException disconnectedException ? disconnectedException.Operation : e is BleServiceNotFoundException ? nameof(BleServiceNotFoundException) : string.Empty;
                    try
                    {
                        await this.Connect(bleService.CurrentTargetDevice, context, cancellationToken).ConfigureAwait(false);
                        logger.TrackEvent("BleReconnect", new (string, object)[] {
                            ("DeviceId", bleService.CurrentTargetDevice?.Id),
                            ("RetryCount", retryCount),
                            ("ReconnectOutcome", OutcomeType.Successful),
                            ("OperationName", operationName),
                            ("ExceptionMessage", e.Message) });
                    }
                    catch(Exception exception)
                    {
                        AddErrorToContext(context, e);
                        logger.TrackEvent("BleReconnect", new (string, object)[] {
                            ("DeviceId", bleService.CurrentTargetDevice?.Id),
                            ("RetryCount", retryCount), 
                            ("ReconnectOutcome", OutcomeType.Failure),
                            ("ReconnectError", exception.Message), 
                            ("OperationName", operationName),
                            ("ExceptionMessage", e.Message) });
                        throw;
                    }
                };
        }

        /// <summary>
        /// Connect pipeline, outermost first: a pessimistic overall timeout, then one retry on
        /// BleDeviceNotFoundException after a scan-based reconnect, then one retry after 1 s on
        /// BleConnectFailureException. After the scan-based reconnect succeeds, the original
        /// connect runs again. Because the timeout sits outside both retries, the given timeout
        /// bounds every attempt and the reconnect together.
        /// </summary>
        public IAsyncPolicy BleConnectTimeoutPolicy(TimeSpan timeout, CancellationToken cancellationToken)
        {
            return Policy.TimeoutAsync(
            _ => timeout,
            TimeoutStrategy.Pessimistic,
            (context, timeSpan, task) =>
            {
                // The pessimistic timeout abandons the connect task without stopping it, so a
                // continuation is attached to log how it eventually ends.
                ReportTaskStatusOnceCompleted(context, timeSpan, task);

                logger.LogDebug("BleService Connect Timeout (Timeout) Occurred {TaskStatus}", timeout, task?.Status);
                // TimeoutException is handled by neither retry layer, so it reaches the Connect
                // caller, which wraps it as a connection failure.
                throw new TimeoutException($"Blueooth connection timeout after {timeout.Humanize()}, task status: {task?.Status}");
            }).WrapAsync(

            // Special handling of specific which back in the Permissions Page has a long winded and repeat catch, but still fails to reconnect:
            Policy.Handle<BleDeviceNotFoundException>()
            .RetryAsync(1, GetRetryHandlerForBleDeviceNotFoundException(timeout, cancellationToken)))

            // Wraps that case around this:
            .WrapAsync(

            // Since a Win 11 update mid 2025 - Bluetooth connect failures: "A device which does not exist was specified".
            // Also "Cannot connect to destination" starts happening on first attempt.
            // Windows does manage to connect after the failure. So retry once.

            Policy.Handle<BleConnectFailureException>()
                .WaitAndRetryAsync(retryCount: 1, _ => TimeSpan.FromMilliseconds(1000), (e, delay, retries, context) =>
                {
                    logger.LogDebug("BleService Connect Failure Retry: {Retries} {@Error}, ", retries, e);
                    AddErrorToContext(context, e);
                })

            );
        }

        /// <summary>
        /// Tracks the abandoned task's final status and exception message on the default scheduler.
        /// The reported duration is the timeout plus the time the task kept running afterwards; a
        /// 20 s timeout and a task finishing 5 s later give 25 s.
        /// </summary>
        private void ReportTaskStatusOnceCompleted(Context context, TimeSpan timeSpan, Task task)
        {
            var stopwatch = Stopwatch.StartNew();
            task.ContinueWith(t =>
            {
                logger.TrackTask("AbandonedTaskEv", timeSpan + stopwatch.Elapsed, new (string, object)[] {
                    ("PolicyKey", context.PolicyKey),
                    ("CorrelationId", context.CorrelationId),
                    ("OperationId", context.OperationKey),
                    ("Timeout", timeSpan),
                    ("Status", t.Status),
                    ("Exception", t.Exception?.Message) });
            }, TaskScheduler.Default);
        }

        /// <summary>
        /// onRetry callback for BleDeviceNotFoundException: it runs ReconnectUsingNameAsUniqueId
        /// with the same context and token. If that throws, the exception escapes the retry policy
        /// and the connect is not repeated.
        /// </summary>
        private Func<Exception, int, Context, Task> GetRetryHandlerForBleDeviceNotFoundException(TimeSpan timeout, CancellationToken cancellationToken)
        {
            return async (e, attempt, context) =>
                {
                    AddErrorToContext(context, e);
                    try
                    {
                        await ReconnectUsingNameAsUniqueId(timeout, context, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception)
                    {
                        AddErrorToContext(context, e);
                        throw;
                    }
                };
        }

        /// <summary>
        /// Context is a string-keyed dictionary, so each key combines the current instant with a
        /// new GUID; two entries in the same instant still get distinct keys and Add never meets a
        /// duplicate.
        /// </summary>
        public void AddEventToContext(Context context, string message)
        {
            context.Add($"{SystemClock.Instance.GetCurrentInstant()}-{Guid.NewGuid()}", message);
        }

        /// <summary>
        /// Stores the exception itself as the value; the GetUserFriendly methods later collect
        /// every Exception value from the context.
        /// </summary>
        public void AddErrorToContext(Context context, Exception e)
        {
            context.Add($"{SystemClock.Instance.GetCurrentInstant()}-{Guid.NewGuid()}", e);
        }
        /// <summary>
        /// Supplies the catalogue name used in log messages, telemetry names and context keys;
        /// ReadAsync and WriteAsync call it before any BLE work.
        /// </summary>
        public string GetNameFromCharacteristicId(Guid characteristicId)
            => BleCatalogue.ConfigurationService.Map[characteristicId];
    }
}
