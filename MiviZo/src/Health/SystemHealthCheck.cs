/*
 * Always reports Healthy and attaches the current UTC time. When a ping to a fixed external host
 * returns, it also attaches the round-trip time and ping status as a sign of internet
 * reachability.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using HealthCheckResult = Microsoft.Extensions.Diagnostics.HealthChecks.HealthCheckResult;

namespace MiviZo.Health {
    public class SystemHealthCheck : Microsoft.Extensions.Diagnostics.HealthChecks.IHealthCheck {
        public async Task<HealthCheckResult> CheckHealthAsync(Microsoft.Extensions.Diagnostics.HealthChecks.HealthCheckContext context, CancellationToken cancellationToken = new CancellationToken()) {
            var data = new Dictionary<string, object> {
                {"system_time", DateTimeOffset.UtcNow }
            };

            var ping = await PingHost("1.1.1.1");
            
            // A ping that threw leaves out the internet entry; it never changes the health status.
            if (ping != null) {
                var res = new { time = ping.RoundtripTime, status = ping.Status.ToString("F") };
                data.Add("internet", res);
            }
            return HealthCheckResult.Healthy("system check", data);
        }
        /// <summary>
        /// Waits at most 3000 ms. A timeout comes back as a reply with a TimedOut status, while any
        /// exception is swallowed and returned as null.
        /// </summary>
        public static async Task<PingReply?> PingHost(string nameOrAddress) {
            try {
                using Ping pinger = new Ping();
                PingReply reply = await pinger.SendPingAsync(nameOrAddress, 3000);
                return reply;
            }
            catch (Exception) {
                return null;
            }
        }
    }
}
