// Stand-in for the X2DPE particle library: emitters that send out textured particles, which
// move, turn, fade and are drawn. Directions are in degrees, 0 pointing up the screen and
// turning clockwise; speeds are in pixels per 1/60 s; times are in milliseconds.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace X2DPE
{
    public static class Helpers
    {
        private static readonly Random random = new Random();

        public class RandomMinMax
        {
            private readonly float min, max;

            public RandomMinMax(float value) : this(value, value)
            {
            }

            public RandomMinMax(float min, float max)
            {
                this.min = min;
                this.max = max;
            }

            public float Next()
            {
                return min + (float)random.NextDouble() * (max - min);
            }
        }

        /// <summary>Fades a particle in over its first milliseconds, or out after them.</summary>
        public class ParticleFader
        {
            internal readonly bool FadeIn, FadeOut;
            internal readonly int Time;

            public ParticleFader(bool fadeIn, bool fadeOut, int time)
            {
                FadeIn = fadeIn;
                FadeOut = fadeOut;
                Time = time;
            }
        }

        /// <summary>Draws a particle at this scale, or grows it to this scale over its life.</summary>
        public class ParticleScaler
        {
            internal readonly bool Grow;
            internal readonly float Scale;

            public ParticleScaler(bool grow, float scale)
            {
                Grow = grow;
                Scale = scale;
            }
        }
    }

    public class Particle
    {
        internal Texture2D Texture;
        internal Vector2 Position, Velocity;
        internal float Age, LifeTime, RotationSpeed;

        public float Direction { get; internal set; }

        public float Rotation { get; set; }
    }

    public class Emitter
    {
        private static readonly Random random = new Random();
        private readonly List<Particle> particles = new List<Particle>();
        private float untilNext;

        public List<Texture2D> TextureList { get; set; } = new List<Texture2D>();
        public Helpers.RandomMinMax RandomEmissionInterval { get; set; }
        public int ParticleLifeTime { get; set; }
        public Helpers.RandomMinMax ParticleDirection { get; set; }
        public Helpers.RandomMinMax ParticleSpeed { get; set; }
        public Helpers.RandomMinMax ParticleRotation { get; set; }
        public Helpers.RandomMinMax RotationSpeed { get; set; }
        public Helpers.ParticleFader ParticleFader { get; set; }
        public Helpers.ParticleScaler ParticleScaler { get; set; }
        public bool Active { get; set; }
        public int Opacity { get; set; } = 255;
        public Vector2 Position { get; set; }

        /// <summary>True when the last update sent out a particle, which is LastEmittedParticle.</summary>
        public bool EmittedNewParticle { get; private set; }
        public Particle LastEmittedParticle { get; private set; }

        internal void Update(float milliseconds)
        {
            EmittedNewParticle = false;
            untilNext -= milliseconds;
            while (Active && untilNext <= 0f && TextureList.Count > 0)
            {
                float direction = ParticleDirection.Next();
                float radians = MathHelper.ToRadians(direction);
                Particle particle = new Particle
                {
                    Texture = TextureList[random.Next(TextureList.Count)],
                    Position = Position,
                    Direction = direction,
                    Velocity = new Vector2((float)Math.Sin(radians), -(float)Math.Cos(radians)) * ParticleSpeed.Next() * 60f / 1000f,
                    Rotation = MathHelper.ToRadians(ParticleRotation.Next()),
                    RotationSpeed = RotationSpeed.Next(),
                    LifeTime = ParticleLifeTime
                };
                particles.Add(particle);
                EmittedNewParticle = true;
                LastEmittedParticle = particle;
                untilNext += Math.Max(1f, RandomEmissionInterval.Next());
            }
            foreach (Particle particle in particles)
            {
                particle.Age += milliseconds;
                particle.Position += particle.Velocity * milliseconds;
                particle.Rotation += particle.RotationSpeed * milliseconds * 60f / 1000f;
            }
            particles.RemoveAll(p => p.Age >= p.LifeTime);
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            foreach (Particle particle in particles)
            {
                float alpha = Opacity / 255f;
                if (ParticleFader.FadeIn && particle.Age < ParticleFader.Time)
                    alpha *= particle.Age / ParticleFader.Time;
                if (ParticleFader.FadeOut && particle.Age > ParticleFader.Time)
                    alpha *= (particle.LifeTime - particle.Age) / Math.Max(1f, particle.LifeTime - ParticleFader.Time);
                float scale = ParticleScaler.Grow ? ParticleScaler.Scale * particle.Age / particle.LifeTime : ParticleScaler.Scale;
                Vector2 origin = new Vector2(particle.Texture.Width, particle.Texture.Height) / 2f;
                spriteBatch.Draw(particle.Texture, particle.Position, null, Color.White * alpha, particle.Rotation, origin, scale, SpriteEffects.None, 0f);
            }
        }
    }

    public class ParticleComponent
    {
        public List<Emitter> particleEmitterList;

        public void Update(GameTime gameTime)
        {
            foreach (Emitter emitter in particleEmitterList)
                emitter.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
        }

        /// <summary>Draws into a batch the caller has begun.</summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Emitter emitter in particleEmitterList)
                emitter.Draw(spriteBatch);
        }
    }
}
