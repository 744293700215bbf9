/*
 * Unit tests for the ready state of an RTSP server session, each run under TypeMock isolation.
 * Every test builds a ready state around a fake session context through CreateStateReady. Most
 * tests then do one of two things. Some pass a factory delegate to shared helpers in
 * RtspServerSessionStateTestsCommon: the DESCRIBE, OPTIONS, parameter and TEARDOWN cases. Others
 * pass the state, a faked request and a delegate making the call to
 * RtspServerTestsCommon.TestInvalidTriggerForState: the SETUP, PAUSE, tour-control and
 * dynamic-zoom cases. Play and FirstRtpPacketReceived are checked directly in this class.
 */
namespace Syravex.VideoSolutions.Media.Services.UnitTests.RtspServerTests
{
    using System;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using TypeMock.ArrangeActAssert;

    using Syravex.VideoSolutions.Media.Services.RtspServer;

    [TestClass]
    public class RtspServerSessionStateReadyTest
    {
        /// <summary>
        /// MSTest assigns this property on the test class instance before each test runs.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Setup()
        {
            RtspServerSessionStateReady state = CreateStateReady();
            // The request is a TypeMock fake, so no real SETUP message has to be built for the
            // state to receive it.
            RtspRequestSetup fakeRequest = Isolate.Fake.Instance<RtspRequestSetup>();

            // The call to state.Setup is wrapped in a delegate, so it only runs when the helper
            // invokes it, not at this point.
            RtspServerTestsCommon.TestInvalidTriggerForState(state, fakeRequest,
                                                                delegate
                                                                {
                                                                    return state.Setup(fakeRequest);
                                                                }
                                                                );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Describe()
        {
            // The delegate's out parameter hands the helper both the new ready state and the
            // context it was built on, so the helper can inspect the context after acting on the
            // state. Each invocation of the delegate calls CreateStateReady again.
            RtspServerSessionStateTestsCommon.TestDescribe(delegate (out RtspServerSessionContext context)
                                                            {
                                                                return CreateStateReady(out context);
                                                            }
                                                            );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Options()
        {
            // Same factory pattern as Describe: the helper decides when to build the ready state
            // and receives its context alongside it.
            RtspServerSessionStateTestsCommon.TestOptions(delegate(out RtspServerSessionContext context)
                                                            {
                                                                return CreateStateReady(out context);
                                                            }
                                                        );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void SetParameter()
        {
            // The shared helper supplies the parameter handling; this class only provides how a
            // ready state is created.
            RtspServerSessionStateTestsCommon.TestSetParameter(delegate (out RtspServerSessionContext context)
                                                                {
                                                                    return CreateStateReady(out context);
                                                                }
                                                                );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void SetParameterUnknownParameter()
        {
            // Same factory as the other parameter tests; only the helper called differs.
            RtspServerSessionStateTestsCommon.TestSetParameterUnknownParameter(delegate (out RtspServerSessionContext context)
                                                                                {
                                                                                    return CreateStateReady(out context);
                                                                                }
                                                                                );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void GetParameterNull()
        {
            // The null-parameter case is driven by the helper; the factory here only creates the
            // state and its context.
            RtspServerSessionStateTestsCommon.TestGetParameterNull(delegate (out RtspServerSessionContext context)
                                                                    {
                                                                        return CreateStateReady(out context);
                                                                    }
                                                                    );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void GetParameterEmpty()
        {
            // Covers the empty-parameter request through the same factory.
            RtspServerSessionStateTestsCommon.TestGetParameterEmpty(delegate (out RtspServerSessionContext context)
                                                                    {
                                                                        return CreateStateReady(out context);
                                                                    }
                                                                    );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void GetParameterDiagnostic()
        {
            // Uses the shared diagnostic GET_PARAMETER check with a fresh ready state.
            RtspServerSessionStateTestsCommon.TestGetParameterDiagnostic(delegate (out RtspServerSessionContext context)
                                                                         {
                                                                             return CreateStateReady(out context);
                                                                         }
                                                                         );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void GetParameterUnknownParameter()
        {
            // Unknown-parameter handling for GET_PARAMETER, again through the shared helper.
            RtspServerSessionStateTestsCommon.TestGetParameterUnknownParameter(delegate (out RtspServerSessionContext context)
                                                                                {
                                                                                    return CreateStateReady(out context);
                                                                                }
                                                                                );
        }
        
        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Play()
        {
            // The context is kept in a local because the assertions read context.State after Play
            // has run.
            RtspServerSessionContext context = RtspServerTestsCommon.CreateFakeSessionContext();

            RtspServerSessionStateReady stateReady = new RtspServerSessionStateReady(null, context);
            // This object is only used for its Name, which serves as the expected state name. It
            // is built with the shared CSeq, range, scale and speed values and the literal true.
            RtspServerSessionStatePlayPending expectedStatePlayPending = new RtspServerSessionStatePlayPending(null, context, RtspServerTestsCommon.s_cSeq, true, RtspServerTestsCommon.s_range, RtspServerTestsCommon.s_scale, RtspServerTestsCommon.s_speed);
            RtspRequestPlay fakeRequest = Isolate.Fake.Instance<RtspRequestPlay>();
            // CSeq is stubbed to the shared value so the request matches the values used to build
            // the expected play-pending state.
            Isolate.WhenCalled(() => fakeRequest.CSeq).WillReturn(RtspServerTestsCommon.s_cSeq);
            // With IsRangePresent stubbed to false, the faked PLAY request carries no range.
            Isolate.WhenCalled(() => fakeRequest.IsRangePresent).WillReturn(false);

            // The assertion below expects null, so this call must not produce the reply to PLAY
            // itself.
            RtspResponse response = stateReady.Play(fakeRequest);
            
            // States are compared by Name rather than by reference, because the state now held by
            // the context is a different instance from expectedStatePlayPending.
            Assert.AreEqual(expectedStatePlayPending.Name, context.State.Name);
            Assert.AreEqual<RtspResponse>(null, response);
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Pause()
        {
            RtspServerSessionStateReady state = CreateStateReady();
            // PAUSE goes through the same shared helper and delegate pattern as the Setup test.
            RtspRequestPause fakeRequest = Isolate.Fake.Instance<RtspRequestPause>();

            RtspServerTestsCommon.TestInvalidTriggerForState(state, fakeRequest,
                                                                delegate
                                                                {
                                                                    return state.Pause(fakeRequest);
                                                                }
                                                                );                
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.two@company.example")]
        public void TourControl()
        {
            RtspServerSessionStateReady state = CreateStateReady();
            // Tour-control requests are faked and passed to the shared helper just like PAUSE.
            RtspRequestTourControl fakeRequest = Isolate.Fake.Instance<RtspRequestTourControl>();

            RtspServerTestsCommon.TestInvalidTriggerForState(state, fakeRequest,
                                                                delegate
                {                    
                    return state.TourControl(fakeRequest);
                }
                                                                );

        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void DynamicZoom()
        {
            RtspServerSessionContext context;
            // This uses the out overload, but the test only works with the returned state.
            RtspServerSessionStateReady state = CreateStateReady(out context);
            RtspRequestDynamicZoom fakeRequest = Isolate.Fake.Instance<RtspRequestDynamicZoom>();

            // The delegate calls DynamicZoom on the ready state when the helper invokes it.
            RtspServerTestsCommon.TestInvalidTriggerForState(state, fakeRequest,
                                                                delegate
                {                    
                    return state.DynamicZoom(fakeRequest);
                }
                                                                );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        public void Teardown()
        {
            // The teardown behaviour is checked by the shared helper, using a ready state built
            // through the factory delegate.
            RtspServerSessionStateTestsCommon.TestTeardown(delegate (out RtspServerSessionContext context)
                                                            {
                                                                return CreateStateReady(out context);
                                                            }
                                                            );
        }

        [TestMethod]
        [Isolated]
        [Owner("developer.one@company.example")]
        [ExpectedException(typeof(InvalidOperationException))]
        public void FirstRtpPacketReceived()
        {
            // The range and the two zero arguments are only placeholders. The ExpectedException
            // attribute makes the test pass only if this call throws InvalidOperationException.
            CreateStateReady().FirstRtpPacketReceived(new RtspRange(DateTime.Now, DateTime.Now), 0, 0);
        }

        /// <summary>
        /// Convenience overload for tests that never need the context; it discards the out value.
        /// </summary>
        private static RtspServerSessionStateReady CreateStateReady()
        {
            RtspServerSessionContext context;

            return CreateStateReady(out context);
        }

        private static RtspServerSessionStateReady CreateStateReady(out RtspServerSessionContext fakeContext)
        {
            // The context comes from the shared fake factory, so states under test never touch a
            // real session.
            RtspServerSessionContext context = RtspServerTestsCommon.CreateFakeSessionContext();
            // The out parameter is assigned before the state is built, which keeps the caller's
            // reference the same object the state holds.
            fakeContext = context;

            // A null first argument is used in every ready state built by this class, including in
            // the Play test.
            return new RtspServerSessionStateReady(null, context);
        }

    }
}
